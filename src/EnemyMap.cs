/*
 * Draws this object's icon on the minimap, following the two layouts of the MiniMap component
 * found by tag: a small corner map and a full-height square centered on screen. Each OnGUI pass
 * reads MiniMap's toggle flag to pick the layout. It then scales the world X and Z position into
 * map pixels with GetMapPos and draws the icon inside a GUI group, so coordinates are relative to
 * the map rectangle.
 */
using UnityEngine;

public class EnemyMap : MonoBehaviour
{

    MiniMap miniMap;

    public Texture icon;

	// Use this for initialization
	void Start ()
	{
	    // An object tagged MiniMap must exist when Start runs, because OnGUI uses miniMap without
	    // checking it.
	    miniMap = GameObject.FindGameObjectWithTag("MiniMap").GetComponent<MiniMap>();
	}

    void OnGUI()
    {
        // This rectangle matches the small map's rectangle in MiniMap, so icons line up with its
        // frame.
        Rect normal = new Rect(Screen.width - (miniMap.MapWidth + miniMap.MapOffSetX), miniMap.MapOffSetY, miniMap.MapWidth,
          miniMap.MapHeight);
        Rect full = new Rect((Screen.width - Screen.height)/2, 0, Screen.height, Screen.height);

        //normal map
        if (!miniMap.toogleMap)
        {
            GUI.BeginGroup(normal);
            GUI.depth = -1;

            // icon position
            var enemyX = miniMap.GetMapPos(transform.position.x + 517f, miniMap.MapWidth, miniMap.SceneWidth);
            var enemyZ = miniMap.GetMapPos(transform.position.z + 486f, miniMap.MapHeight, miniMap.SceneHeight);
            float iconMapX = enemyX - miniMap.IconHalfSize;
            // GUI Y grows downward while world Z grows upward, so the scaled Z is negated and
            // shifted by the map height: a scaled Z of 0 lands at the bottom edge.
            float iconMapY = enemyZ*-1 - miniMap.IconHalfSize + miniMap.MapHeight;

            GUI.DrawTexture(new Rect(iconMapX, iconMapY, miniMap.IconSize, miniMap.IconSize), icon);
            GUI.EndGroup();
        }

        //big map
        if (miniMap.toogleMap)
        {
            GUI.BeginGroup(full);
            GUI.depth = -1;

            var enemyX = miniMap.GetMapPos(transform.position.x + 517f, Screen.height , miniMap.SceneWidth);
            var enemyZ = miniMap.GetMapPos(transform.position.z + 486f, Screen.height, miniMap.SceneHeight);
            float iconMapX = enemyX - miniMap.IconHalfSize;
            float iconMapY = enemyZ*-1 - miniMap.IconHalfSize + Screen.height ;

            // On the big map the icon is drawn at double size, but it is still offset by the
            // single half size.
            GUI.DrawTexture(new Rect(iconMapX, iconMapY, miniMap.IconSize*2f, miniMap.IconSize*2f), icon);
            GUI.EndGroup();
        }
    }
}
