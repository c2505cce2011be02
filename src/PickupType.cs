// The supplies that the tent drops.
public enum PickupType { Ammo, Repair }
