/// <summary>
/// A PCBullet05 that adds nothing, so it behaves as its base.
/// </summary>
public class Bullet03 : PCBullet05 {
}
