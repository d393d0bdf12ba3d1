/*
 * Holds the minimap layout and draws its frame as a button that switches between a small top-right
 * map and a full-height square centered on screen. Other scripts read its sizes, toggle flag and
 * GetMapPos to place icons. Start sizes the small map from the screen height, and Update keeps
 * IconHalfSize in step with IconSize.
 */
using UnityEngine;

public class MiniMap : MonoBehaviour {

    //mapOffS = posisi
    public GUIStyle MiniMapGui, PlayerIcon, EnemyIcon;
    public float MapOffSetX, MapOffSetY = 140f;

    public float MapWidth = 100f, MapHeight = 100f;

    public float SceneWidth = 2000f, SceneHeight = 2000f;

    public float IconSize = 20f; // icon = rect
    public float IconHalfSize;

    public bool toogleMap = false;

    public float mapSize = 0.2f;

    void Start()
    {
       // With mapSize 0.2 on a 1080-pixel screen the map is 216 pixels square and both offsets
       // become 21.6, replacing any Inspector values.
       MapHeight = MapWidth = Screen.height*mapSize;
       MapOffSetY = MapOffSetX = MapHeight*0.1f;
    }

    void Update()
    {
        // Recomputed every frame so changes to IconSize take effect; it stays zero until the first
        // Update.
        IconHalfSize = IconSize/2f;
    }

    //posisi
    public float GetMapPos(float playerPos, float mapSize, float sceneSize)
    {
        // Linear scale from scene units to map pixels: position 1000 in a 2000-unit scene on a
        // 216-pixel map gives 108.
        return (playerPos * mapSize) / sceneSize;
    }

    void OnGUI()
    {
        Rect normal = new Rect(Screen.width-(MapWidth+MapOffSetX), MapOffSetY, MapWidth, MapHeight);
        Rect full = new Rect((Screen.width-Screen.height)/2, 0, Screen.height, Screen.height);

        //normal map
        if (!toogleMap)
        {
            if (GUI.Button(normal, string.Empty, MiniMapGui))
            {
                GUI.BeginGroup(normal, MiniMapGui);
                GUI.EndGroup();
                toogleMap = true;
            }
        }

        //big map
        else
        {
            // Covers the whole screen behind the big map.
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
            if (GUI.Button(full, string.Empty, MiniMapGui))
            {
                GUI.BeginGroup(full, MiniMapGui);
                GUI.EndGroup();
                toogleMap = false;
            }
        }
    }
}
