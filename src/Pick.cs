/// <summary>
/// Gives one string each call; Tickertape keeps its feeds as these.
/// </summary>
public interface Pick {
    string Pick ();
}
