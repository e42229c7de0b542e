/*
 * Checks the public business card of a card's serial. The page shows the user's full name, image
 * link and phone, and the image is SVG. The .vcf file carries the name, phone and e-mail as
 * CRLF-separated lines. An unknown serial gives 404.
 */
using System;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using Xunit;

namespace SIGE.Tests.JalroDex
{
    public partial class JalroDexTests
    {
        [Fact]
        public void ACardsBusinessCardShowsItsUsersContactPhotoAndVcfAndAnUnknownCardIsNotFound()
        {
            // A fresh serial for each run, so the card that is found is this test's own.
            var serial = "VC" + Guid.NewGuid().ToString("N").Substring(0, 10);
            var utilizador = new DOUtilizador { Nome = "Docente " + serial, NomeCompleto = "Marta Lopes", Telemovel = "913000111", EmailUtilizador = "marta@escola.pt" };
            Assert.True(App.DB2.Insert(utilizador).Ok);
            Assert.True(App.DB2.Insert(new DOCartao { refUtilizador = utilizador.ID, CardNumber = Numbers.Next(100000000, int.MaxValue), Serial = serial }).Ok);

            var cartao = _site.Get("/VCard/Index/" + serial);
            Assert.Contains("Marta Lopes", cartao.Body);
            Assert.Contains("/VCard/GetImage/" + serial, cartao.Body);
            Assert.Contains("tel:913000111", cartao.Body);
            Assert.Contains("image/svg+xml", _site.Get("/VCard/GetImage/" + serial).Headers);
            var vcf = _site.Get("/vcard/" + serial + ".vcf");
            Assert.Contains("FN:Marta Lopes\r\nTEL;TYPE=CELL:913000111\r\nEMAIL:marta@escola.pt", vcf.Body);
            Assert.Contains("text/vcard", vcf.Headers);
            Assert.Equal(404, _site.Get("/vcard/desconhecido.vcf").Status);
        }
    }
}
