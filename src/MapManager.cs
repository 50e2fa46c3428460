using System.Collections.Generic;
using UnityEngine;

public class MapManager : MonoBehaviour
{
    public static MapManager Instance;

    public List<Map> mapList;
    public Map currentMap;

    void Awake()
    {
        Instance = this;
        // The first map is current until one is picked.
        currentMap = mapList[0];
    }
}
