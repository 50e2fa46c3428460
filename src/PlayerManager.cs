using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public static PlayerManager Instance;

    public Player player;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Takes n coins when the player has them; otherwise takes none and returns false.
    /// </summary>
    public bool GetCoins(int n)
    {
        if (player.Coins < n)
            return false;
        player.Coins -= n;
        return true;
    }
}
