/*
 * Declares the AutoMapper maps behind the single IMapper that App registers, mostly from API
 * models to view-side info types. Members with equal names map by convention. ForMember covers
 * renamed members, values built from several source members, and destination members marked Ignore
 * because callers fill them later.
 */
using Alriren.Desktop.Business.Models;
using Alriren.Desktop.Business.Models.Analyzy;
using Alriren.Desktop.Business.Models.Kriteria;
using Alriren.Desktop.Business.Models.Lokality;
using Alriren.Desktop.Business.Models.LokTypy;
using Alriren.Desktop.Business.Models.Objekty;
using Alriren.Desktop.Business.Models.Skupiny;
using Alriren.Desktop.Business.Models.Useky;
using Alriren.Desktop.Business.Models.Vyhodnoceni;
using Alriren.Desktop.Core;
using AutoMapper;

namespace Alriren.Desktop
{
    /// <summary>
    /// Mapování, o která žádají view modely a služby ([SourceMember] platí jen pro [AutoMap], proto ForMember)
    /// </summary>
    public class MappingProfile : Profile
    {
        public MappingProfile()
        {
            // Barva is turned into a brush by VisualHelper.ConvertIntToBrush while mapping, so
            // filters receive a ready brush.
            CreateMap<LokTypModel, LokTypFilter>()
                .ForMember(d => d.Order, o => o.MapFrom(s => s.Poradi))
                .ForMember(d => d.Name, o => o.MapFrom(s => s.Nazev))
                .ForMember(d => d.LokTypColor, o => o.MapFrom(s => VisualHelper.ConvertIntToBrush(s.Barva)));
            CreateMap<LokTypModel, LokTypInfo>();
            CreateMap<Skupina, SkupinaFilter>()
                .ForMember(d => d.Name, o => o.MapFrom(s => s.Nazev));
            CreateMap<Skupina, SkupinaMap>();

            // LokTypInfo is assembled from three flat UsekModel members, LokTypId, LokTypNazev and
            // Barva, because the source has no nested object.
            CreateMap<UsekModel, UsekFullInfo>()
                .ForMember(d => d.LokTypInfo, o => o.MapFrom(s => new LokTypInfo { Id = s.LokTypId, Nazev = s.LokTypNazev, Barva = s.Barva }));
            // VyhodnoceniLast is ignored here and set afterwards by
            // MapViewModel.LoadVyhodnoceniLast when a point's tooltip opens or the point is
            // clicked.
            CreateMap<UsekModel, UsekMedailonek>()
                .ForMember(d => d.LokTypInfo, o => o.MapFrom(s => new LokTypInfo { Id = s.LokTypId, Nazev = s.LokTypNazev, Barva = s.Barva }))
                .ForMember(d => d.VyhodnoceniLast, o => o.Ignore());
            CreateMap<UsekFullInfo, UsekMedailonek>()
                .ForMember(d => d.VyhodnoceniLast, o => o.Ignore());
            CreateMap<UsekMedailonek, UsekBasicInfo>();

            // Uzivatel is reduced to its ZobrazJmeno string. BitmapImage stays empty until
            // MapViewModel loads the first photo's thumbnail.
            CreateMap<VyhodnoceniModel, VyhodnoceniLast>()
                .ForMember(d => d.Uzivatel, o => o.MapFrom(s => s.Uzivatel.ZobrazJmeno))
                .ForMember(d => d.BitmapImage, o => o.Ignore());
            CreateMap<VyhodnoceniModel, MojeVyhodnoceni>();
            CreateMap<VyhodnoceniModel, PasportizaceInfo>();
            CreateMap<VyhodnoceniPostResponse, VyhodnoceniInfo>();
            CreateMap<MojeVyhodnoceni, VyhodnoceniInfo>();
            CreateMap<ImageInfo, VyhodnoceniFoto>()
                .ForMember(d => d.FotoId, o => o.MapFrom(s => s.Id))
                .ForMember(d => d.Poradi, o => o.MapFrom(s => s.Order));

            // The MapFrom lambda runs once per mapped object, so every kriterium gets its own
            // empty CancelledBy list and cancellations added later never share a list.
            // VariantInfos are mapped item by item with the Varianta map below.
            CreateMap<Kriterium, AnalysisKriteriumInfo>()
                .ForMember(d => d.Name, o => o.MapFrom(s => s.Nazev))
                .ForMember(d => d.Description, o => o.MapFrom(s => s.Popis))
                .ForMember(d => d.Order, o => o.MapFrom(s => s.Poradi))
                .ForMember(d => d.VariantInfos, o => o.MapFrom(s => s.Varianty))
                .ForMember(d => d.CancelledBy, o => o.MapFrom(s => new List<CancellationInfo>()));
            // Images and DocumentIds are ignored because AnalysisViewModel.LoadImages fills them
            // when the kriterium is first shown.
            CreateMap<Varianta, AnalysisVariantaInfo>()
                .ForMember(d => d.Name, o => o.MapFrom(s => s.Odpoved))
                .ForMember(d => d.Description, o => o.MapFrom(s => s.Popis))
                .ForMember(d => d.Order, o => o.MapFrom(s => s.Poradi))
                .ForMember(d => d.CancelledBy, o => o.MapFrom(s => new List<CancellationInfo>()))
                .ForMember(d => d.Images, o => o.Ignore())
                .ForMember(d => d.DocumentIds, o => o.Ignore());

            CreateMap<LokalitaModel, LokalitaInfo>()
                .ForMember(d => d.LokTyp, o => o.MapFrom(s => s.Typ));
            CreateMap<ObjektModel, ObjektInfo>();
        }
    }
}
