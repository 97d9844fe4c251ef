/*
 * Prism pub/sub event that gives its subscribers a collection of UsekBasicInfo.
 */
using System.Collections.Generic;
using Alriren.Desktop.Business.Models.Useky;
using Prism.Events;

namespace Alriren.Modules.Map.Events;

public class UsekyUpdatedEvent: PubSubEvent<IEnumerable<UsekBasicInfo>> { }
