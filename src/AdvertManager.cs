/// <summary>
/// Unity component that, when dontDestroy is true (the default), keeps its GameObject alive across
/// scene loads from Start onward.
/// </summary>
public class AdvertManager : UnityEngine.MonoBehaviour {
    public int adStatus;

    public bool dontDestroy = true;

    public AdvertManager() {
        this.dontDestroy = true;
        return;
    }

    private void Start() {
        // Read only once, in Start, so changing dontDestroy afterwards has no effect.
        if (this.dontDestroy != false) {
            UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
        }
        return;
    }

    public void createInt() {
        return;
    }

    public void createReward() {
        return;
    }

    public static int rewardStatus = 1;
}
