namespace PeltaNix.Model;

/// <summary>
/// Payload of a frame that carries none (e.g. the broadcast): it serializes to no bytes.
/// </summary>
public class EmptyModel
{
}
