/*
 * Prism pub/sub event that carries the UsekBasicInfo of a single Usek.
 */
using Alriren.Desktop.Business.Models.Useky;
using Prism.Events;

namespace Alriren.Modules.Map.Events;

public class UsekSelectedEvent: PubSubEvent<UsekBasicInfo> { }
