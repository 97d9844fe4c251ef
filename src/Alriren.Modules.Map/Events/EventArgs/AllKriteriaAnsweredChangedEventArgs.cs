/*
 * Payload for AllKriteriaAnsweredChangedEvent; AreAnswered holds the new answered state.
 */
namespace Alriren.Modules.Map.Events.EventArgs;

public class AllKriteriaAnsweredChangedEventArgs
{
    public bool AreAnswered { get; set; }
}
