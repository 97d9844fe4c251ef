/*
 * Result of a check on whether a Usek can be created. CanCreate holds the answer, and
 * ViolationDetails holds the UsekyVOkoli and NenalezeneOblastiProTyp lists.
 */
using Alriren.Desktop.Business.Models.Oblasti;
using System.Collections.Generic;

namespace Alriren.Desktop.Business.Models.Useky
{
    public record CanCreateUsekModel
    {
        public bool CanCreate { get; init; }
        public UsekViolationDetails ViolationDetails { get; init; }

        public CanCreateUsekModel()
        {

        }
    }

    /// <summary>
    /// As a record it compares by value, but its two collections compare by reference, not by
    /// content.
    /// </summary>
    public record UsekViolationDetails
    {
        public IEnumerable<UsekModel> UsekyVOkoli { get; init; }
        public List<OblastTypModel> NenalezeneOblastiProTyp { get; init; }

        public UsekViolationDetails() { }
    }
}
