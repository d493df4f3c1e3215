/*
 * Shows floating text that drifts toward this object's position and fades. AddNewText builds a
 * TextMesh from the template components and puts it at the front of a list; Update fades each
 * entry, moves it toward the controller, stacks entries by list index and removes them once faded.
 * AddToCount keeps one running counter text alive by topping up its alpha.
 */
using UnityEngine;
using System.Collections.Generic;


public class FloatingTextController : MonoBehaviour {

    /// <summary>
    /// alpha starts above 1, so the text stays fully opaque for a moment; only the 0 to 1 part
    /// reaches the colour.
    /// </summary>
    public class FloatingText {
        public TextMesh textMesh;
        public float alpha = 1.5f;
    }

    public bool multiCount;
    public TextMesh _textMesh;
    public MeshRenderer _meshRenderer;
    FloatingText singleFT;
    int singleCount;
    float firstYTarget;
    public float spacing = 1f;

    List<FloatingText> floatingTexts = new List<FloatingText>();

    public static FloatingTextController main;
    /// <summary>
    /// The first instance becomes main; later ones only log a warning and leave it unchanged.
    /// </summary>
    void Awake() {
        if (main == null) {
            main = this;
        } else {
            Debug.LogWarning("FloatingTextController.main is not null");
        }
    }

    // Update is called once per frame
    void Update() {


        for (int i = 0; i < floatingTexts.Count; i++) {
            // Entries 0 to 4 lose 2 alpha per second, entry 5 loses 4 and entry 6 loses 6, so
            // texts deeper in the stack fade faster; at 2 per second a new text stays opaque for
            // 0.25 s and is removed after 0.7 s.
            floatingTexts[i].alpha -= 2 * Mathf.Clamp(i - 3, 1, 100) * Time.deltaTime;

            if (floatingTexts[i].alpha < 0.1f) {
                FloatingText ft = floatingTexts[i];
                Destroy(ft.textMesh.gameObject);
                floatingTexts.Remove(ft);
                ft = null;
            } else {

                Color color = floatingTexts[i].textMesh.color;
                color.a = Mathf.Clamp(floatingTexts[i].alpha, 0, 1);
                floatingTexts[i].textMesh.color = color;

                floatingTexts[i].textMesh.gameObject.transform.Translate(GameController.globalSpeed * Time.deltaTime, 0, 0);

                // firstYTarget climbs inside the loop, so it rises 2 units per second for each
                // live text; AddToCount and AddNewText set it back to this object's height.
                firstYTarget += 2 * Time.deltaTime;
                Vector3 pos = floatingTexts[i].textMesh.gameObject.transform.position;
                pos.x = Mathf.Lerp(pos.x, transform.position.x, 2 * Time.deltaTime);
                pos.y = Mathf.Lerp(pos.y, firstYTarget + (spacing * i), 20 * Time.deltaTime);

                floatingTexts[i].textMesh.gameObject.transform.position = pos;
            }
        }

    }

    public void AddToCount(int addition, Color color) {
        // A new counter text is started when none exists, when multiCount asks for a separate text
        // each time, or when the old text's object has been destroyed by the fade.
        if (singleFT == null || multiCount) {

            singleCount = 0;
            singleFT = AddNewText(string.Empty, color);
        }

        if (singleFT.textMesh == null) {

            singleCount = 0;
            singleFT = AddNewText(string.Empty, color);
        }

        // Counts add up while the text lives: adding 3 and then 2 shows Dreams +5, and resetting
        // alpha keeps the text from fading.
        singleCount += addition;
        singleFT.alpha = 1.5f;
        singleFT.textMesh.text = "Dreams +" + singleCount;

        firstYTarget = transform.position.y;
    }

    public FloatingText AddNewText(string text, Color color, float alpha = 1.5f){
        FloatingText ft = new FloatingText();
        ft.alpha = alpha;

        GameObject obj = new GameObject("FloatingText");
        obj.transform.position = transform.position;
        ft.textMesh = obj.AddComponent<TextMesh>();
        ft.textMesh.font = _textMesh.font;
        ft.textMesh.fontSize = _textMesh.fontSize;
        ft.textMesh.characterSize = _textMesh.characterSize;
        ft.textMesh.fontStyle = _textMesh.fontStyle;

        ft.textMesh.text = text;
        // Adding a TextMesh also adds a MeshRenderer, which gets the template's material tinted
        // with the given colour.
        MeshRenderer mesh = obj.GetComponent<MeshRenderer>();
        mesh.material = _meshRenderer.material;
        mesh.material.color = color;

        // The newest text goes to index 0, the bottom of the stack, pushing older ones up by
        // spacing.
        floatingTexts.Insert(0, ft);

        firstYTarget = transform.position.y;
        return ft;
    }
}
