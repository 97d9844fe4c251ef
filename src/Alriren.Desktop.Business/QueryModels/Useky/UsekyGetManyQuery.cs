/*
 * Query record with an optional change date and a LokTypId array; only ObjektId can still be set
 * after creation.
 */
using System;

namespace Alriren.Desktop.Business.QueryModels.Useky
{
    public record UsekyGetManyQuery
    {
        public DateTime? ZmenyOdData { get; init; }
        public uint[]? LokTypId { get; init; }
        public uint? ObjektId { get; set; }
    }
}
