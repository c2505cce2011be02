// The music that MusicScript plays.
public enum MusicMode { TITLE }
