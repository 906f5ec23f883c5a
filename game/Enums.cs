/////////////////
///Sound Enums///
/////////////////
public enum pitchVariance
{
    /// <summary>
    /// UIVideoAd passes Mild whenever it plays its popup sound through SoundManager.
    /// </summary>
    None,
    Mild,
    Medium,
    Strong
}

////////////////
///Prize Enums//
////////////////
public enum prizeType
{
    Skateboard,
    Character,
    Trick,
    Location,
    Coins
}
