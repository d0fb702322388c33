using UnityEngine;

/// <summary>
/// A short pop: the object's scale jumps and eases back to the scale it had.
/// </summary>
public class AnimateGO : MonoBehaviour {

    public float duration = 0.25f;
    private Vector3 originalScale;
    private Vector3 poppedScale;
    private float elapsed;
    private bool popping;

    public static void scaleTo(Vector3 scale, GameObject go) {
        AnimateGO pop = go.GetComponent<AnimateGO>();
        if (pop == null) {
            pop = go.AddComponent<AnimateGO>();
        }
        // A pop that starts while one runs eases back to the first one's original scale.
        if (!pop.popping) {
            pop.originalScale = go.transform.localScale;
        }
        pop.poppedScale = scale;
        pop.elapsed = 0;
        pop.popping = true;
        go.transform.localScale = scale;
    }

    void Update() {
        if (!popping) {
            return;
        }
        elapsed += Time.deltaTime;
        popping = elapsed < duration;
        transform.localScale = Vector3.Lerp(poppedScale, originalScale, elapsed / duration);
    }
}
