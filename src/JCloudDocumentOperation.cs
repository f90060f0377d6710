/// <summary>
/// Progress and outcome of a cloud document operation; result and error stay null until they are
/// set.
/// </summary>
public class JCloudDocumentOperation
{
    public float progress;
    public bool success;
    public object result = null;
    public bool finished = false;
    public JCloudDocumentError? error = null;
}
