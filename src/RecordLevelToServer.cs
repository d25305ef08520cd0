/*
 * Holds one level's key, name and like, played and conquered counts, set field by field or through
 * the five-argument constructor.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecordLevelToServer
{
    public string levelKey;
    public string levelName;
    public int like;
    public int played;
    public int conquered;

    /// <summary>
    /// Leaves both strings null and all three counts at zero.
    /// </summary>
    public RecordLevelToServer() { }
    public RecordLevelToServer(string levelKey, string levelName, int like, int played, int conquered)
    {
        this.levelKey = levelKey;
        this.levelName = levelName;
        this.like = like;
        this.played = played;
        this.conquered = conquered;
    }
}
