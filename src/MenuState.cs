// The screens of FLMenu; the value is the screen's window id.
public enum MenuState { MainMenu, Intro, Story, Help, Options, Credits, Highscore, Difficulty, IngameMenu }
