using System;
using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Data.Projections;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A sign-in to the users' portal, and how the user signed in.</summary>
    [Table("tblAcessoPortalValido")]
    public class DOAcessoPortalValido : DataObject
    {
        public AuthenticationTypes Tipo { get; set; }
        public DateTime Data { get; set; }

        /// <summary>The sign-ins of the type on each day of the last <paramref name="dias"/> days that has any (Name: the day, dd/MM).</summary>
        public static List<NameQuantity> GetListOfLastLoginsByDay(int dias, AuthenticationTypes tipo)
        {
            return App.DB2.Query<DOAcessoPortalValido>().Columns("to_char(cast(Data as date), 'DD/MM') as Name", "count(*) as Quantity")
                .Where("Tipo = @Tipo and cast(Data as date) > current_date - @Dias").Parameters(new { Tipo = tipo, Dias = dias })
                .GroupBy("cast(Data as date)").OrderBy("cast(Data as date)").ToList<NameQuantity>();
        }
    }
}
