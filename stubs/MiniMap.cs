// Stand-in for the minimap asset's bl_MiniMapItem: the item's icon on the map.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    public GameObject Icon;

    public void HideItem() => Icon.SetActive(false);
}
