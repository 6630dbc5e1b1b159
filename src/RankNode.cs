/// <summary>
/// Pairs an id with a score.
/// </summary>
public class RankNode
{
    public int id;
    public int score;
}
