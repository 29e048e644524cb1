/// <summary>
/// A PCBullet05 that adds nothing, so it behaves as its base.
/// </summary>
public class PCBullet04 : PCBullet05 {
}
