// Stand-in for UniRate, the "rate this game" prompt. There is no store here: it prints what it would show.
using System;

public class UniRate
{
    static UniRate instance;

    public static UniRate Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UniRate();
            }
            return instance;
        }
    }

    // Raised when the player goes to rate the game.
    public event Action OnUserAttemptToRate;

    public void PromptIfNetworkAvailable()
    {
        UnityEngine.Player.output.WriteLine("[rate] Rate Defender Heroes: if you enjoy playing it, would you mind taking a moment to rate it? [Rate it now, Remind me later, No, thanks]");
    }

    public void RateIfNetworkAvailable()
    {
        UnityEngine.Player.output.WriteLine("[rate] the store's rating page opens");
        if (OnUserAttemptToRate != null)
        {
            OnUserAttemptToRate();
        }
    }
}
