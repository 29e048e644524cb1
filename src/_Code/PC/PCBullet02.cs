/// <summary>
/// A PCBullet05 that adds nothing, so it behaves as its base.
/// </summary>
public class PCBullet02 : PCBullet05 {
}
