/*
 * Keeps the catalogue of cosmetic items and applies them to the player body in the scene. Each
 * slot's Preview method destroys the slot's old instance, spawns the chosen prefab at an anchor
 * read through GameController.main.playerControl, and records the pick in a currentX field and a
 * CO field. The matching Change method also stores the id in GameController.main so the pick is
 * kept. ChangeModel replaces the whole player body and then reapplies every saved pick to it, so
 * playerControl must point at the new body before the slots are rebuilt. GetFullSet reads the CO
 * fields to report a completed outfit.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CustomizeController : MonoBehaviour {

    /// <summary>
    /// Set in Awake to the last instance that woke; other scripts reach the customizer through it.
    /// </summary>
    public static CustomizeController main;
    /// <summary>
    /// Both arrays are indexed by GameController.main.modelPicked; PreviewSkin sets mainTexture on
    /// these materials, skipping a null accessory entry.
    /// </summary>
    public Material[] playerAccessorySkin;
    public Material[] playerMainSkin;

    // variables for char customization
    public int currentHat = -1; // current hat id
    /// <summary>
    /// Like currentHat, -1 marks a slot with nothing applied, so the first Preview for any id
    /// differs from it and builds the item; currentArm becomes 1000 when no arming is worn, and
    /// _ResetModel puts all of them back to -1.
    /// </summary>
    public int currentArm = -1; // arm leting
    public int currentLeg = -1; // leg layer
    public int currentSword = -1;
    public int currentSkin = -1; // skin ID
    /// <summary>
    /// Defaults to 0, so ChangeModel and PreviewModel do nothing when asked for model 0 until
    /// _ResetModel sets this to -1.
    /// </summary>
    public int currentModel; // currently viewed model

    /// <summary>
    /// Spawned instances parented under the anchors; each Preview destroys the previous one before
    /// spawning, and the arm and leg slots hold a left and a right copy.
    /// </summary>
    public GameObject hatCurrent; // current hat gameobject for temp
    public GameObject armCurrent1;
    public GameObject armCurrent2;
    public GameObject legCurrent1;
    public GameObject legCurrent2;
    public GameObject swordCurrent;

    /// <summary>
    /// Catalogue entries currently applied per slot, read by GetFullSet; COArm is null when no
    /// arming is worn.
    /// </summary>
    private CustomizeObject COHat;
    private CustomizeObject COArm;
    private CustomizeObject COLeg;
    private CustomizeObject COSword;
    private CustomizeObject COSkin;

    /// <summary>
    /// Item lists searched with FindID by the slot's id and sorted in Start by COSort; skins holds
    /// one skin list per model, indexed by modelPicked.
    /// </summary>
    public List<CustomizeItem> hats = new List<CustomizeItem>();
    public List<CustomizeItem> armings = new List<CustomizeItem>();
    public List<CustomizeItem> leggings = new List<CustomizeItem>();
    public List<CustomizeItem> swords = new List<CustomizeItem>();
    public List<CustomizeItem> models = new List<CustomizeItem>();
    public List<Skins> skins = new List<Skins>();

    /// <summary>
    /// These anchors are read through playerControl on every access, so after a model swap they
    /// resolve to the new body's attachment points.
    /// </summary>
    public GameObject hatPlacement { get { return GameController.main.playerControl.customizePlaces.Hat; } }

    public GameObject armPlacement1 { get { return GameController.main.playerControl.customizePlaces.ArmL; } }

    public GameObject armPlacement2 { get { return GameController.main.playerControl.customizePlaces.ArmR; } }

    public GameObject legPlacement1 { get { return GameController.main.playerControl.customizePlaces.LegL; } }

    public GameObject legPlacement2 { get { return GameController.main.playerControl.customizePlaces.LegR; } }

    public GameObject swordPlacement { get { return GameController.main.playerControl.customizePlaces.Sword; } }

    

    void Awake() {
        main = this;
    }

    // Use this for initialization
    void Start() {
        // Saved picks are loaded into GameController.main before anything reads them, then each
        // list is ordered by COSort.
        GameController.main.LoadGame();

        hats.Sort(COSort);
        armings.Sort(COSort);
        leggings.Sort(COSort);
        swords.Sort(COSort);
        for (int i = 0; i < skins.Count; i++) {
            skins[i].skins.Sort(COSort);
        }

        // Only scene 1 builds the saved model; when modelPicked equals currentModel (0 by default)
        // ChangeModel returns without rebuilding.
        if (Application.loadedLevel == 1) {
            ChangeModel(GameController.main.modelPicked);
        }

    }

    // a + 1,000,000 if usesgems
    static int COSort(CustomizeObject x, CustomizeObject y) {
        // The sort key is the price, lifted by a million for gem items so they follow the others:
        // a 50-gem item keys 1,000,050 and sorts after a 900-price non-gem item.
        int xSortValue = x.price;
        int ySortValue = y.price;

        if (x.UsesGems) xSortValue += 1000000;
        if (y.UsesGems) ySortValue += 1000000;

        // Ascending order: a negative result puts x first.
        return (xSortValue - ySortValue);
    }

    /// <summary>
    /// Drops the references to the spawned items without destroying them, so the next Preview call
    /// spawns fresh ones and has nothing old to destroy.
    /// </summary>
    public void _BreakGOLinks() {
        hatCurrent = null;
        armCurrent1 = null;
        armCurrent2 = null;
        legCurrent1 = null;
        legCurrent2 = null;
        swordCurrent = null;
    }

    /// <summary>
    /// A call with the current id does nothing unless force is set. A single-prefab item serves
    /// every model; otherwise the prefab at index modelPicked is used, e.g. three prefabs with
    /// modelPicked 2 spawn prefabs[2].
    /// </summary>
    public void PreviewHat(int id, bool force = false) { // 0
        if (id != currentHat || force) {
            if (hatCurrent != null) Destroy(hatCurrent);

            if (hats.FindID(id).prefabs.Length == 1) {
                hatCurrent = Instantiate(hats.FindID(id).prefabs[0], hatPlacement.transform.position, hatPlacement.transform.rotation) as GameObject;
            } else {
                hatCurrent = Instantiate(hats.FindID(id).prefabs[GameController.main.modelPicked], hatPlacement.transform.position, hatPlacement.transform.rotation) as GameObject;
            }

            // Parenting to the anchor makes the hat move with it.
            hatCurrent.transform.parent = hatPlacement.transform;

            COHat = hats.FindID(id);
            currentHat = id;
        }

    }

    /// <summary>
    /// Same as PreviewHat, but also saves the id as the player's pick, which ChangeModel and
    /// updateCostumeNoModel read back.
    /// </summary>
    public void ChangeHat(int id, bool force = false) {
        PreviewHat(id, force);
        GameController.main.hatPicked = id;
    }


    public void PreviewArming(int id, bool force = false) { //1000
            // if you select NO arming..
        if (id <= 1000) {
            if (armCurrent1 != null) Destroy(armCurrent1);
            if (armCurrent2 != null) Destroy(armCurrent2);
            COArm = null;
            currentArm = 1000;

        }
            // else do this
        else if (id != currentArm || force) {


            if (armCurrent1 != null) Destroy(armCurrent1);
            if (armCurrent2 != null) Destroy(armCurrent2);

            // Left and right arm each get their own instance of the same prefab, chosen the same
            // way as in PreviewHat.
            if (armings.FindID(id).prefabs.Length == 1) {
                armCurrent1 = Instantiate(armings.FindID(id).prefabs[0], armPlacement1.transform.position, armPlacement1.transform.rotation) as GameObject;
            } else {
                armCurrent1 = Instantiate(armings.FindID(id).prefabs[GameController.main.modelPicked], armPlacement1.transform.position, armPlacement1.transform.rotation) as GameObject;
            }
            armCurrent1.transform.parent = armPlacement1.transform;

            if (armings.FindID(id).prefabs.Length == 1) {
                armCurrent2 = Instantiate(armings.FindID(id).prefabs[0], armPlacement2.transform.position, armPlacement2.transform.rotation) as GameObject;
            } else {
                armCurrent2 = Instantiate(armings.FindID(id).prefabs[GameController.main.modelPicked], armPlacement2.transform.position, armPlacement2.transform.rotation) as GameObject;
            }
            armCurrent2.transform.parent = armPlacement2.transform;

            COArm = armings.FindID(id);
            currentArm = id;
        }

    }

    public void ChangeArming(int id, bool force = false) {
        PreviewArming(id, force);
        GameController.main.armingPicked = id;
    }


    /// <summary>
    /// Mirrors PreviewArming for the two leg anchors, but with no empty case: every id goes to
    /// leggings.FindID.
    /// </summary>
    public void PreviewLegging(int id, bool force = false) { // 2000
        if (id != currentLeg || force) {
            if (legCurrent1 != null) Destroy(legCurrent1);
            if (legCurrent2 != null) Destroy(legCurrent2);

            if (leggings.FindID(id).prefabs.Length == 1) {
                legCurrent1 = Instantiate(leggings.FindID(id).prefabs[0], legPlacement1.transform.position, legPlacement1.transform.rotation) as GameObject;
            } else {
                legCurrent1 = Instantiate(leggings.FindID(id).prefabs[GameController.main.modelPicked], legPlacement1.transform.position, legPlacement1.transform.rotation) as GameObject;
            }
            legCurrent1.transform.parent = legPlacement1.transform;

            if (leggings.FindID(id).prefabs.Length == 1) {
                legCurrent2 = Instantiate(leggings.FindID(id).prefabs[0], legPlacement2.transform.position, legPlacement2.transform.rotation) as GameObject;
            } else {
                legCurrent2 = Instantiate(leggings.FindID(id).prefabs[GameController.main.modelPicked], legPlacement2.transform.position, legPlacement2.transform.rotation) as GameObject;
            }
            legCurrent2.transform.parent = legPlacement2.transform;

            COLeg = leggings.FindID(id);
            currentLeg = id;
        }
    }

    public void ChangeLegging(int id, bool force = false) {
        PreviewLegging(id, force);
        GameController.main.leggingPicked = id;
    }


    public void PreviewSword(int id, bool force = false) { // 3000
        if (id != currentSword || force) {
            if (swordCurrent != null) Destroy(swordCurrent);

            if (swords.FindID(id).prefabs.Length == 1) {
                swordCurrent = Instantiate(swords.FindID(id).prefabs[0], swordPlacement.transform.position, swordPlacement.transform.rotation) as GameObject;
            } else {
                swordCurrent = Instantiate(swords.FindID(id).prefabs[GameController.main.modelPicked], swordPlacement.transform.position, swordPlacement.transform.rotation) as GameObject;
            }
            swordCurrent.transform.parent = swordPlacement.transform;


            // The new sword's SwordScript and Rigidbody are handed to the player so it works with
            // this instance.
            GameController.main.playerControl.swordScript = swordCurrent.GetComponent<SwordScript>();
            GameController.main.playerControl.swordRagdoll = swordCurrent.GetComponent<Rigidbody>();

            COSword = swords.FindID(id);
            currentSword = id;
        }

    }

    public void ChangeSword(int id, bool force = false) {
        PreviewSword(id, force);
        GameController.main.swordPicked = id;
    }

    /// <summary>
    /// Skins come from the list for the current model, so the same id can give different textures
    /// per model; the body texture goes on the main material and the limbs texture on the accessory
    /// material when that material exists.
    /// </summary>
    public void PreviewSkin(int id, bool dead = false) { // 5000
        playerMainSkin[GameController.main.modelPicked].mainTexture = skins[GameController.main.modelPicked].skins.FindID(id).skinBody;

        if (skins[GameController.main.modelPicked].skins.FindID(id) != null) {
            if (playerAccessorySkin[GameController.main.modelPicked] != null) {
                playerAccessorySkin[GameController.main.modelPicked].mainTexture = skins[GameController.main.modelPicked].skins.FindID(id).skinLimbs;
            }
        }

        COSkin = skins[GameController.main.modelPicked].skins.FindID(id);
        currentSkin = id;
    }

    public void ChangeSkin(int id) {
        PreviewSkin(id);
        GameController.main.skinPicked = id;
    }



    /// <summary>
    /// Spawns the chosen model at the current player's position and rotation, swaps it in, and
    /// dresses it in the default items (hat 0, no arming, legging 2000, sword 3000, skin 5000)
    /// without touching saved picks or modelPicked. Returns the new body, or null when that model
    /// is already shown.
    /// </summary>
    public GameObject PreviewModel(int selected) {
        if (selected != currentModel) {
            GameObject newPlayer;
            newPlayer = (GameObject)Instantiate(models.FindID(selected).prefabs[0], GameController.main.player.transform.position, GameController.main.player.transform.rotation);
            Destroy(GameController.main.player);
            GameController.main.playerControl = newPlayer.GetComponent<PlayerControl>();
            currentModel = selected;
            PreviewHat(0, true);
            PreviewArming(1000, true);
            PreviewLegging(2000, true);
            PreviewSword(3000, true);
            PreviewSkin(5000);
            return newPlayer;
        } else {
            return null;
        }
    }

    /// <summary>
    /// Unlike PreviewModel, takes the model by list index, saves it as modelPicked and reapplies
    /// the saved picks instead of defaults.
    /// </summary>
    public GameObject ChangeModel(int selected) {
        if (selected != currentModel) {
            GameObject newPlayer;
            newPlayer = (GameObject)Instantiate(models[selected].prefabs[0], GameController.main.player.transform.position, GameController.main.player.transform.rotation);
            Destroy(GameController.main.player);
            GameController.main.playerControl = newPlayer.GetComponent<PlayerControl>();
            GameController.main.modelPicked = selected;
            currentModel = selected;
            // The saved picks are reapplied to the new body, forced since the slot ids may equal
            // them already. modelPicked is updated first, so multi-prefab items and the skin use
            // the new model's index.
            ChangeHat(GameController.main.hatPicked, true);
            ChangeArming(GameController.main.armingPicked, true);
            ChangeLegging(GameController.main.leggingPicked, true);
            ChangeSword(GameController.main.swordPicked, true);
            ChangeSkin(GameController.main.skinPicked);
			
			
            return newPlayer;
        } else {
            return null;
        }
    }

    /// <summary>
    /// Setting currentModel to -1 makes ChangeModel rebuild even for the same model, and the slot
    /// resets let every item be spawned again.
    /// </summary>
    public void _ResetModel() {
        currentModel = -1;
        currentHat = -1;
        currentArm = -1;
        currentLeg = -1;
        currentSword = -1;
        ChangeModel(GameController.main.modelPicked);
    }

    /// <summary>
    /// Returns the set shared by hat, arming, legging, sword and skin, or -1: all five with set 2
    /// gives 2, while no hat, a hat with set -1, no arming, or any mismatch gives -1.
    /// </summary>
    public int GetFullSet() {
        int set = -1;

        if (COHat != null) set = COHat.set;
        if (set >= 0) {
            if (COArm != null) {
                if (set != COArm.set) return -1;
            } else {
                return -1;
            }

            if (set != COLeg.set) return -1;
            if (set != COSword.set) return -1;
            if (set != COSkin.set) return -1;
            return set;
        } else {
            return -1;
        }
    }

    /// <summary>
    /// Refreshes the CO fields from the saved picks without spawning anything, so GetFullSet can be
    /// evaluated for the stored costume.
    /// </summary>
    public void updateCostumeNoModel() {
        COHat = hats.FindID(GameController.main.hatPicked);
        COLeg = leggings.FindID(GameController.main.leggingPicked);
        COArm = armings.FindID(GameController.main.armingPicked);
        COSkin = skins[GameController.main.modelPicked].skins.FindID(GameController.main.skinPicked);
        COSword = swords.FindID(GameController.main.swordPicked);
    }

    /// <summary>
    /// Serializable so the lists can be edited in the inspector; set groups items into outfits for
    /// GetFullSet, with -1 meaning none.
    /// </summary>
    [Serializable]
    public class CustomizeObject {
        public string name;
        public int price;
        public bool UsesGems;
        public bool unlocked;
        public int ID;
        public string details = string.Empty;
        public int set = -1;
        public int model = -1;
    }

    /// <summary>
    /// prefabs holds either one prefab for all models or one per model, indexed by modelPicked.
    /// </summary>
    [Serializable]
    public class CustomizeItem : CustomizeObject {
        public GameObject[] prefabs = new GameObject[1];
    }

    /// <summary>
    /// skinBody goes to the main player material and skinLimbs to the accessory material.
    /// </summary>
    [Serializable]
    public class CustomizeSkin : CustomizeObject {
        public Texture skinLimbs;
        public Texture skinBody;
    }

    /// <summary>
    /// One entry per model in CustomizeController.skins.
    /// </summary>
    [Serializable]
    public class Skins {
        public string name;
        public List<CustomizeSkin> skins = new List<CustomizeSkin>();
    }
}
