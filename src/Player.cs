[System.Serializable]
public class Player
{
    public int Coins;
    // Best scores of the modes One, Two and Timer.
    public int Score0;
    public int Score1;
    public int Score2;
}
