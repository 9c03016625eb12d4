/// <summary>
/// Draws editor wire frames showing how much of the main camera's orthographic view each of three
/// screen aspect ratios covers. OnDrawGizmos recomputes three rectangles from the camera's
/// orthographic size and the chosen direction. It then outlines them in the object's local space,
/// either flat at z 0 or as boxes running to the camera's far distance, depending on cameraMode.
/// Start removes the component when play begins if startDestroy is set.
/// </summary>
[System.Serializable]
[UnityEngine.AddComponentMenu("My_Self_Script/2D Camera")]
public  class ScreenFrames : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Only the width and height of these rects are used, and they are recomputed on every gizmo
    /// draw, so they are not saved with the component.
    /// </summary>
    [System.NonSerialized]
    public UnityEngine.Rect iPadbounds;
    [System.NonSerialized]
    public UnityEngine.Rect iPhonebounds;
    [System.NonSerialized]
    public UnityEngine.Rect iPhone5bounds;
    public UnityEngine.Color sideColor;
    public CameraMode cameraMode;
    public Direction direction;
    public bool hideIpad;
    public bool hideIphone;
    public bool hideIphone5;
    /// <summary>
    /// These inner frames are 0.618 of the full size, drawn dimmer and always as depth boxes,
    /// whatever cameraMode is.
    /// </summary>
    public bool showIpad618;
    public bool showIphone618;
    public bool startDestroy;
    public ScreenFrames() {
        // These defaults apply to a newly added component; serialized inspector values replace
        // them.
        this.sideColor = new UnityEngine.Color(0.6f, 0.8f, 0.9f, 1);
        this.cameraMode = CameraMode.Old;
        this.direction = Direction.HORIZONTAL;
        this.startDestroy = true;
    }
    public virtual void Start() {
        if (this.startDestroy) {
            // Destroys only this component, not its game object.
            UnityEngine.Object.Destroy(this);
        }
    }
    public virtual void OnDrawGizmos() {
        // Drawing in local space makes the frames follow the object's position, rotation and
        // scale.
        UnityEngine.Gizmos.matrix = this.transform.localToWorldMatrix;
        UnityEngine.Gizmos.color = this.sideColor;
        // Full view height is twice the orthographic size, so a size of 5 gives 10 units.
        this.iPadbounds.height = UnityEngine.Camera.main.orthographicSize * 2f;
        this.iPhonebounds.height = UnityEngine.Camera.main.orthographicSize * 2f;
        this.iPhone5bounds.height = UnityEngine.Camera.main.orthographicSize * 2f;
        if (this.direction == Direction.HORIZONTAL) {
            // With a height of 10, the widths become 13.33 (4:3), 15 (3:2) and 17.78 (16:9);
            // VERTICAL inverts them to 7.5, 6.67 and 5.625. If direction matches neither branch,
            // the widths keep their earlier values.
            this.iPadbounds.width = this.iPadbounds.height / 3f * 4f;
            this.iPhonebounds.width = this.iPhonebounds.height / 2f * 3f;
            this.iPhone5bounds.width = this.iPhone5bounds.height / 9f * 16f;
        }
        else if (this.direction == Direction.VERTICAL) {
            this.iPadbounds.width = this.iPadbounds.height / 4f * 3f;
            this.iPhonebounds.width = this.iPhonebounds.height / 3f * 2f;
            this.iPhone5bounds.width = this.iPhone5bounds.height / 16f * 9f;
        }
        if (!this.hideIphone) {
            if (this.cameraMode == CameraMode.Old) {
                UnityEngine.Gizmos.DrawWireCube(UnityEngine.Vector3.zero , new UnityEngine.Vector3(this.iPhone5bounds.width, this.iPhone5bounds.height, 0));
            }
            else if (this.cameraMode == CameraMode.New) {
                // The box is centred at half the far distance with a depth of far, so it spans
                // local z from 0 to far.
                UnityEngine.Gizmos.DrawWireCube(new UnityEngine.Vector3(0, 0, UnityEngine.Camera.main.far * 1f / 2f), new UnityEngine.Vector3(this.iPhone5bounds.width, this.iPhone5bounds.height, UnityEngine.Camera.main.far));
            }
        }
        if (!this.hideIphone5) {
            if (this.cameraMode == CameraMode.Old) {
                UnityEngine.Gizmos.DrawWireCube(UnityEngine.Vector3.zero , new UnityEngine.Vector3(this.iPhonebounds.width, this.iPhonebounds.height, 0));
            }
            else if (this.cameraMode == CameraMode.New) {
                UnityEngine.Gizmos.DrawWireCube(new UnityEngine.Vector3(0, 0, UnityEngine.Camera.main.far * 1f / 2f), new UnityEngine.Vector3(this.iPhonebounds.width, this.iPhonebounds.height, UnityEngine.Camera.main.far));
            }
        }
        if (!this.hideIpad) {
            if (this.cameraMode == CameraMode.Old) {
                UnityEngine.Gizmos.DrawWireCube(UnityEngine.Vector3.zero , new UnityEngine.Vector3(this.iPadbounds.width, this.iPadbounds.height, 0));
            }
            else if (this.cameraMode == CameraMode.New) {
                UnityEngine.Gizmos.DrawWireCube(new UnityEngine.Vector3(0, 0, UnityEngine.Camera.main.far * 1f / 2f), new UnityEngine.Vector3(this.iPadbounds.width, this.iPadbounds.height, UnityEngine.Camera.main.far));
            }
        }
        if (this.showIphone618) {
            // Scaling the colour also scales alpha, so an opaque sideColor drops to 0.6 alpha; a
            // 15 by 10 iPhone frame shrinks to 9.27 by 6.18.
            UnityEngine.Gizmos.color = this.sideColor * 0.6f;
            UnityEngine.Gizmos.DrawWireCube(new UnityEngine.Vector3(0, 0, UnityEngine.Camera.main.far * 1f / 2f), new UnityEngine.Vector3(this.iPhonebounds.width * 0.618f, this.iPhonebounds.height * 0.618f, UnityEngine.Camera.main.far));
        }
        if (this.showIpad618) {
            UnityEngine.Gizmos.color = this.sideColor * 0.6f;
            UnityEngine.Gizmos.DrawWireCube(new UnityEngine.Vector3(0, 0, UnityEngine.Camera.main.far * 1f / 2f), new UnityEngine.Vector3(this.iPadbounds.width * 0.618f, this.iPadbounds.height * 0.618f, UnityEngine.Camera.main.far));
        }
    }
}
