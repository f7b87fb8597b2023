/*
 * Keeps up to five scores in a static dictionary, owned by the one instance that survives scene
 * loads; any later copy destroys itself. Entries get keys -1 to 3 in arrival order. Once the table
 * is full, a new score replaces the lowest entry if it is higher.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class lib : MonoBehaviour
{
    private static IDictionary<int, int> scoreTable;

    public static lib Instance { get; private set; }

    private void Awake()
    {
        if (Instance == null) 
        {
            // Only the first instance creates the table, so scores last while the application
            // runs.
            scoreTable = new Dictionary<int, int>();
            Instance = this;
            DontDestroyOnLoad(gameObject);
        } 
        else
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void AddOrUpdateValue(int value)
    {
        if (scoreTable.Count >= 5) 
        {
            bool isFound = false;
            foreach (KeyValuePair<int, int> item in scoreTable) 
            {
                if (value > item.Value) {
                    isFound = true;
                    break;
                }
            }

            if (isFound) {
                int itemKey = -1;
                int min = int.MaxValue;
                // The first loop only checks that some entry is lower. This loop then finds the
                // lowest entry, keeping the first one met if there is a tie.
                foreach (KeyValuePair<int, int> item in scoreTable) 
                {
                    if (item.Value < min) {
                        min = item.Value;
                        itemKey = item.Key;
                    }
                }

                if (min < value) {
                    scoreTable.Remove(itemKey);

                    // The new score takes the removed entry's key, so the keys stay -1 to 3.
                    scoreTable[itemKey] = value;
                }
            }
        } else {
            // While the table fills, the first score gets key -1 and the fifth gets key 3.
            scoreTable[scoreTable.Count - 1] = value;
        }
    }

    public string GetValueForKey(int key)
    {
        if (scoreTable.ContainsKey(key))
        {
            return scoreTable[key].ToString();
        }
        else
        {
            return "No value";
        }
    }
}
