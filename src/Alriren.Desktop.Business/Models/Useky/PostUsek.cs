/*
 * Payload for creating a Usek, built from CreateSectionData form state by the static
 * CreatePostUsek. The factory collects the chosen variant ids, completes and orders the stationing
 * range, parses the numeric text fields, and copies the ids and flags across.
 */
using Alriren.Desktop.Business.Models.Analyzy;
using Alriren.Desktop.Business.Models.UsekVarianty;
using System.Collections.Generic;

namespace Alriren.Desktop.Business.Models.Useky
{
    public class PostUsek
    {
        public uint LokalitaId { get; set; }
        public uint ObjektId { get; set; }
        public uint StranaId { get; set; }
        public byte RizikoveBloky { get; set; }
        public double? StaniceniOd { get; set; }
        public double? StaniceniDo { get; set; }
        public string Nazev { get; set; }
        public double Lon { get; set; }
        public double Lat { get; set; }
        public uint? Rsr { get; set; }
        public uint? Rc { get; set; }
        public uint Vyska { get; set; }
        public uint Delka { get; set; }
        public string Popis { get; set; }
        public bool Oficialni { get; set; }
        public IEnumerable<uint> VybraneVarianty { get; set; }


        /// <summary>
        /// Writes back to sectionData when one stationing end is missing, so the form shows the
        /// copied value. Parse failures propagate as FormatException or OverflowException, and no
        /// PostUsek is returned.
        /// </summary>
        public static PostUsek CreatePostUsek(CreateSectionData sectionData)
        {
            List<uint> vybraneVarianty = new List<uint>();
            // Throws if PrirazenaKriteria is null or any item lacks a SelectedVariantId. The ids
            // keep the order of the collection.
            foreach (PrirazeneKriterium item in sectionData.PrirazenaKriteria)
            {
                vybraneVarianty.Add(item.SelectedVariantId.Value);
            }

            double? from, to;
            from = to = null;

            // A single given end becomes a zero-length range: From "12.5" with To null gives 12.5
            // for both. When both are null, from and to stay null.
            if (sectionData.StationingFrom == null) sectionData.StationingFrom = sectionData.StationingTo;
            else if (sectionData.StationingTo == null) sectionData.StationingTo = sectionData.StationingFrom;

            if (sectionData.StationingFrom != null)
            {
                from = double.Parse(sectionData.StationingFrom);
                to = double.Parse(sectionData.StationingTo);
                // Keeps StaniceniOd no greater than StaniceniDo: From "30" and To "10" become 10
                // and 30.
                if (from > to)
                {
                    var b = from;
                    from = to;
                    to = b;
                }
            }

            var height = uint.Parse(sectionData.Height);
            var lenght = uint.Parse(sectionData.Lenght);

            // RizikoveBloky is set to 0 in every payload this factory builds, and Rsr and Rc are
            // left null.
            var section = new PostUsek
            {
                Lon = sectionData.Lon,
                Lat = sectionData.Lat,
                LokalitaId = sectionData.LocationId.Value,
                StaniceniDo = to,
                StaniceniOd = from,
                StranaId = sectionData.SideId.Value,
                Nazev = sectionData.Name,
                ObjektId = sectionData.ObjectId.Value,
                VybraneVarianty = vybraneVarianty,
                RizikoveBloky = 0,
                Popis = sectionData.Description,
                Delka = lenght,
                Vyska = height,
                Oficialni = sectionData.IsOfficial
            };
            return section;
        }
    }
}
