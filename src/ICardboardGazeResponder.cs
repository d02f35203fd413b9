/// <summary>
/// Three callbacks for when an object is gazed at, left, or triggered.
/// </summary>
public interface ICardboardGazeResponder
{
    void OnGazeEnter();
    void OnGazeExit();
    void OnGazeTrigger();
}
