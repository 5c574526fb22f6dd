// Stand-in for ClockStone Audio Toolkit (AudioController): playing a sound prints its audio id.
public class AudioObject
{
}

public static class AudioController
{
    public static AudioObject Play(string audioID)
    {
        UnityEngine.Engine.Print("[audio] " + audioID);
        return new AudioObject();
    }
}
