/// <summary>
/// A RunTrigger subtype that adds nothing of its own and serves as a distinct type.
/// </summary>
public class OutTrigger : RunTrigger
{
}
