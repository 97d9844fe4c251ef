/*
 * Groups a sequence of ids in RusiKriteria with a sequence of RusiVariantuModel pairs of
 * KriteriumId and VariantaId.
 */
using System.Collections.Generic;

namespace Alriren.Desktop.Business.Models.RusiKriteriaVarianty
{
    public class RusiKriteriaVariantyModel
    {
        public IEnumerable<uint> RusiKriteria { get; set; }
        public IEnumerable<RusiVariantuModel> RusiVarianty { get; set; }
    }
}
