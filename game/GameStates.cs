/// <summary>
/// Enumerations of ad kinds and game screens; UIVideoAd casts adType to int when it asks GameState
/// for another ad.
/// </summary>
public enum adType
{
    Coins,
    BoostPerformance,
    SaveMe,
    DoubleUp,
    FinishTraining,
    FinishUpgrade,
    None
}

public enum gameState
{
    None,
    Debug,
    Game,
    GameOver,    
    MainMenu,
    Character,
    Trick,
    Board,
    Vending,
    Map,
    Store,
    Settings,
    Other,
    SaveMe,
    Pinata,
    Start
}
