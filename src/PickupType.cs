/// <summary>
/// The kinds of pickup that a dead zombie may drop.
/// </summary>
public enum PickupType {
    Health,
    Cash,
    Ammo,
    Grenade
}
