/*
 * Builds, once at start, a lookup of gear sets for two character models from the item lists held
 * by CustomizeController.main. ModelSets holds one dictionary per model, keyed by set number, and
 * each GearSet keeps five slots: hat, arms, pants, skin, sword. A first pass creates every set
 * that any item names, then one pass per item list fills that list's slot, so the fill passes rely
 * on the first pass having run. Items with a set below 0 are skipped, and model -1 puts an item
 * into both models.
 */
using Random = System.Random;
using UnityEngine;
using System.Collections.Generic;

public class GearSetManager : MonoBehaviour {
    /// <summary>
    /// Set by the first manager whose Start runs; any later one destroys its GameObject.
    /// </summary>
    public static GearSetManager Instance;

    [SerializeField]
    public List<Dictionary<int, GearSet>> ModelSets = new List<Dictionary<int, GearSet>>();

    void Start() {
        // Both dictionaries must exist before any pass below indexes ModelSets[0] or ModelSets[1];
        // a model value other than -1, 0 or 1 falls outside this list.
        ModelSets.Add(new Dictionary<int, GearSet>());
        ModelSets.Add(new Dictionary<int, GearSet>());


        // Set up a singleton instance
        if (Instance == null) {
            Instance = this;
        }
        else {
            Debug.Log("Multiple GearSetManagers detected, destroying this one.");
            Destroy(gameObject);
        }

        // First pass only creates the sets, from every item list, so the fill passes below can
        // index ModelSets[model][set] without a missing-key exception.
        List<CustomizeController.CustomizeObject> items = new List<CustomizeController.CustomizeObject>(CustomizeController.main.hats);
        items.AddRange(CustomizeController.main.armings);
        items.AddRange(CustomizeController.main.leggings);
        items.AddRange(CustomizeController.main.swords);
        foreach (var skinSet in CustomizeController.main.skins) items.AddRange(skinSet.skins);
        foreach(var item in items) {
            if(item.set > -1) {
                // Model -1 marks an item shared by both models, so its set is created in both
                // dictionaries; a hat with model -1 and set 3 gives key 3 in ModelSets[0] and in
                // ModelSets[1].
                if(item.model == -1) {
                    // add the set in to both arrays
                    if(!ModelSets[0].ContainsKey(item.set)) {
                        ModelSets[0].Add(item.set, new GearSet());
                    }
                    if (!ModelSets[1].ContainsKey(item.set)) {
                        ModelSets[1].Add(item.set, new GearSet());
                    }
                }
                else {
                    if (!ModelSets[item.model].ContainsKey(item.set)) {
                        ModelSets[item.model].Add(item.set, new GearSet());
                    }
                }
            }
        }

        // Populate the SetDict for Hats
        foreach (var hat in CustomizeController.main.hats) {
            if (hat.set > -1) {
                if (hat.model == -1) {
                    // Slot 0 is the hat; if two hats share a set and model, the later one in the
                    // list overwrites the earlier.
                    ModelSets[0][hat.set].SetItems[0] = new GearPiece(hat.ID, hat.name);
                    ModelSets[1][hat.set].SetItems[0] = new GearPiece(hat.ID, hat.name);
                }
                else {
                    ModelSets[hat.model][hat.set].SetItems[0] = new GearPiece(hat.ID, hat.name);
                }
            }
        }

        // Populate the SetDict for Arms
        foreach (var arms in CustomizeController.main.armings) {
            if (arms.set > -1) {
                if (arms.model == -1) {
                    ModelSets[0][arms.set].SetItems[1] = new GearPiece(arms.ID, arms.name);
                    ModelSets[1][arms.set].SetItems[1] = new GearPiece(arms.ID, arms.name);
                }
                else {
                    ModelSets[arms.model][arms.set].SetItems[1] = new GearPiece(arms.ID, arms.name);
                }
            }
        }

        // Populate the SetDict for Pants
        foreach (var pants in CustomizeController.main.leggings) {
            if (pants.set > -1) {
                if (pants.model == -1) {
                    ModelSets[0][pants.set].SetItems[2] = new GearPiece(pants.ID, pants.name);
                    ModelSets[1][pants.set].SetItems[2] = new GearPiece(pants.ID, pants.name);
                }
                else {
                    ModelSets[pants.model][pants.set].SetItems[2] = new GearPiece(pants.ID, pants.name);
                }
            }
        }

        // Populate the SetDict for Skin
        foreach (var skinSet in CustomizeController.main.skins) {
            // Skins come grouped in skin sets, so each group's skins are walked in turn, and they
            // fill slot 3.
            foreach (var skin in skinSet.skins) {
                if (skin.set > -1) {
                    if (skin.model == -1) {
                        ModelSets[0][skin.set].SetItems[3] = new GearPiece(skin.ID, skin.name);
                        ModelSets[1][skin.set].SetItems[3] = new GearPiece(skin.ID, skin.name);
                    }
                    else {
                        ModelSets[skin.model][skin.set].SetItems[3] = new GearPiece(skin.ID, skin.name);
                    }
                }
            }
        }

        // Populate the SetDict for Swords
        foreach (var sword in CustomizeController.main.swords) {
            if (sword.set > -1) {
                if (sword.model == -1) {
                    ModelSets[0][sword.set].SetItems[4] = new GearPiece(sword.ID, sword.name);
                    ModelSets[1][sword.set].SetItems[4] = new GearPiece(sword.ID, sword.name);
                }
                else {
                    ModelSets[sword.model][sword.set].SetItems[4] = new GearPiece(sword.ID, sword.name);
                }
            }
        }
    }
}



[System.Serializable]
public class GearSet {
    /// <summary>
    /// GearSetManager fills these by index, 0 hat, 1 arms, 2 pants, 3 skin, 4 sword; a slot that no
    /// item fills stays null.
    /// </summary>
    public GearPiece[] SetItems;

    public GearSet() {
        SetItems = new GearPiece[5];
    }
}

[System.Serializable]
public class GearPiece {
    public int ItemID;
    /// <summary>
    /// Starts empty rather than null when the parameterless constructor is used.
    /// </summary>
    public string ItemName = string.Empty;

    public GearPiece() {
    }

    public GearPiece(int id, string name) {
        ItemID = id;
        ItemName = name;
    }
}
