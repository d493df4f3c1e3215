/*
 * Scrolls the main texture of every material on this renderer sideways, at a rate tied to
 * globalSpeed relative to GameController's start speed. In decay mode the rate runs the other way
 * from speed. A minimum speed, as a floor or ceiling depending on sign, keeps it moving even while
 * the game is stopped.
 */
using UnityEngine;

public class ScrollingTexture : MonoBehaviour {
  public float scrollSpeed = 0.5f;
  public float minScrollSpeed = 0f;
  public float speedBoost = 1.2f;
  public bool decay = false;
  public int renderQueue = 2900;

  private float offset;

  void Start() {
    // Only the renderer's primary material gets the render queue; every material's offset is reset
    // to zero.
    renderer.material.renderQueue = renderQueue;
    foreach (Material m in renderer.materials) {
      m.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
    }
  }

  void Update() {
    // A non-zero minScrollSpeed keeps scrolling going even at zero game speed.
    if (GameController.globalSpeed > 0 || minScrollSpeed != 0) {
      float speed;
      //v = start
      //i = speed boost
      //x = globalSpeed
      //y = globalSpeedStart
      //r = 2v - v*(x/y)*i
      if (scrollSpeed >= 0) {
        // With scrollSpeed 0.5 and boost 1.2 at start speed, plain mode gives 0.6 and decay gives
        // 0.4, each held at or above minScrollSpeed.
        if (!decay)
          speed = Mathf.Clamp(scrollSpeed * (GameController.globalSpeed / GameController.main.startSpeed) * speedBoost, minScrollSpeed, Mathf.Infinity);
        else
          speed = Mathf.Clamp(2 * scrollSpeed - scrollSpeed * (GameController.globalSpeed / GameController.main.startSpeed) * speedBoost, minScrollSpeed, Mathf.Infinity);
      } else {
        // For negative scrollSpeed, minScrollSpeed acts as an upper limit, so the speed never
        // comes closer to zero than it.
        if (!decay)
          speed = Mathf.Clamp(scrollSpeed * (GameController.globalSpeed / GameController.main.startSpeed) * speedBoost, Mathf.NegativeInfinity, minScrollSpeed);
        else
          speed = Mathf.Clamp(2 * scrollSpeed - scrollSpeed * (GameController.globalSpeed / GameController.main.startSpeed) * speedBoost, Mathf.NegativeInfinity, minScrollSpeed);
      }
      // The offset keeps accumulating without wrapping and is written to every material each
      // frame.
      offset += Time.deltaTime * speed;
      foreach (Material m in renderer.materials) {
        m.SetTextureOffset("_MainTex", new Vector2(offset, 0f));
      }
    }
  }
}
