/*
 * Looks up item table rows by ID. The JSON table is read and parsed only on the first lookup, and
 * later lookups are served from a dictionary.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The item table, read once from StreamingAssets/ItemConfig.json.
/// </summary>
public class DataManager : Singleton<DataManager>
{
    private Dictionary<int, ItemConfig> itemConfigs;
    public ItemConfig GetItemConfig(int id)
    {
        if (itemConfigs == null)
        {
            itemConfigs = new Dictionary<int, ItemConfig>();
            string json = File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "ItemConfig.json"));
            foreach (ItemConfig cfg in JsonConvert.DeserializeObject<List<ItemConfig>>(json))
            {
                // A repeated ID overwrites the earlier row.
                itemConfigs[cfg.ID] = cfg;
            }
        }
        ItemConfig result;
        // An unknown ID leaves result null, and that null is returned.
        itemConfigs.TryGetValue(id, out result);
        return result;
    }
}
