/// <summary>
/// Splits a time in seconds into the seconds within the current minute and the total minutes, and
/// formats them as mm:ss.
/// </summary>
[System.Serializable]
public struct Clock
{
    public float time;
    public float minutes;
    public float seconds;

    public Clock(float time)
    {
        this.time = time;

        seconds = this.time % 60;
        // Minutes keep their fraction, and ToString truncates both values, so 125.5 gives seconds
        // 5.5, minutes about 2.09 and the text 02:05.
        minutes = this.time / 60;
    }

    public void ToMinAndSecs()
    {
        seconds = time % 60;
        minutes = time / 60;
    }

    public void ToMinAndSecs(float time)
    {
        this.time = time;

        seconds = time % 60;
        minutes = time / 60;
    }

    public override string ToString()
    {
        return ((int)minutes).ToString("00") + ":" + ((int)seconds).ToString("00");
    }
}
