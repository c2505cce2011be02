// What a CameraScript does to its camera while its timer runs.
public enum CameraAction { LookAtTarget, MoveToTarget, Translate, Rotate, MoveToTransformVector }
