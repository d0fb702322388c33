/// <summary>
/// What a pickup hands to XP.pickup by message.
/// </summary>
public class PickupParams {

    public PickupType pickupType;
    public int amount;
}
