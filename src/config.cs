/*
 * Player identity, lobby name and millisecond sleep intervals, kept as public fields editable in
 * the Inspector.
 */
using UnityEngine;

public class Config : MonoBehaviour
{
    

    
    public int player_id;

    public string player_name = "john";

    public string lobby = "DEFAULT";
    
    public volatile int controller_sleep_ms = 50;

    public int heartbeat_sleep_ms = 3000;

    public Config()
    {
    }
}
