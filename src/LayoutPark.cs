/*
 * Lays out the active Park objects in centred rows, each cell 160 by 150 units, on Start or when
 * RefreshLayout is called.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class LayoutPark : MonoBehaviour
{
    public static LayoutPark _instance;

    float w = 160, h = 150;

    public List<Park> parks;
    int maxCol = 0, maxRow = 0, row = 0, col = 0;
    float x = 0f, y = 0f;

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        RefreshLayout();
    }

    public void RefreshLayout()
    {
        var tempList = parks.Where(item => item.gameObject.activeSelf).ToList();
        // maxCol is the number of items per row: 7 active gives 3 per row and 3 rows.
        maxCol = tempList.Count / 3 + (tempList.Count % 3 == 0 ? 0 : 1);
        // With no active items, maxCol is 0, so this skips the division.
        if (maxCol != 0)
        {
            maxRow = tempList.Count / maxCol + (tempList.Count % maxCol == 0 ? 0 : 1);
        }
        for (int i = 0; i < tempList.Count; i++)
        {
            row = i / maxCol;
            col = i % maxCol;
            // For a short last row the offset uses that row's item count: with 7 items, item 6
            // gets x = 0·160 − 80 + 80 = 0.
            x = col * w - 0.5f * w * ((row == (maxRow - 1)) && (tempList.Count % maxCol != 0) ? tempList.Count % maxCol : maxCol) + 0.5f * w;
            y = -row * h;
            tempList[i].transform.localPosition = new Vector2(x, y);

        }
    }
}
