/*
 * Serves an authenticated caller's transaction history, balances and document PDFs for users,
 * resellers and clients. GetDocumentosByConta resolves the caller's plan id, queries plan entries
 * into a Kendo grid page, and then changes those rows in place. It can remap transfer rows to
 * documents in other entities, turn off PDF download, flag unpaid documents, and finally fill
 * running balances through SetSaldo. The PDF and detail endpoints gate access with
 * PodeImprimirDocumento, run inside an App.ChangeEntidade scope when an entity id is given. The
 * balance endpoints choose their source from the account type and the requested account type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Data.Projections;
using QuabeLor.Pages.Extensions;
using SIGE.Business.Enums;
using JalroDex.Filters;
using JalroDex.Models;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using System.ComponentModel.Composition;
using NLog;



namespace JalroDex.Controllers
{
  [Authorize]
  [Export(typeof (IController))]
  public class TransactionsController : Controller
  {
    /// <summary>
    /// Shared by all requests; only used to log the UsaAAAF setting.
    /// </summary>
    private static NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();

    [MenuType(Enums.MainMenuTipos.Movimentos)]
    public ActionResult Index()
    {
      return View();
    }

    public ActionResult _Transaction(long contaId, string contaName, UtilizadorContaTipos tipo)
    {
      ViewBag.ContaID = contaId;
      ViewBag.TipoConta = tipo;

      // Ajax requests get the view without layout; others get the same view file as a full page.
      return Request.IsAjaxRequest() ? PartialView("~/Views/Transactions/_Transaction.cshtml") : View("~/Views/Transactions/_Transaction.cshtml");
    }

    /// <summary>
    /// Copies the generated report bytes into a memory stream and returns them as a download, using
    /// the report's own name and MIME type.
    /// </summary>
    private ActionResult DocumentToPDF(long id)
    {
      var docPDF = SIGE.Reports.DocumentoPDF.GeraPDF(id, new HttpRequestWrapper(System.Web.HttpContext.Current.Request));
      using (var stream = new System.IO.MemoryStream())
      {
        stream.Write(docPDF.DocumentBytes, 0, docPDF.DocumentBytes.Length);
        stream.Flush();
        var res = new FileContentResult(stream.GetBuffer(), docPDF.MimeType) {FileDownloadName = docPDF.Nome};
        return res;
      }
    }

    [HttpGet]
    public ActionResult DocumentEntidadeToPDF(long id, int entidideid)
    {
      ActionResult ret;

      // Insecure-PIN sessions and refused documents both get an OK JSON result with an empty
      // payload instead of a file.
      if (this.GetUserInfo().PinInseguro)
        ret = Json(Result.NewOk(""), JsonRequestBehavior.AllowGet);
      else if (entidideid != 0)
      {
        // A nonzero entity id runs both the access check and the PDF generation inside that
        // entity's using scope.
        using (App.ChangeEntidade(App.ConnectionList.Find(p => p.ID == entidideid)))
        {
          if (!PodeImprimirDocumento(id))
            ret = Json(Result.NewOk(""), JsonRequestBehavior.AllowGet);
          else
            ret = DocumentToPDF(id);
        }
      }
      else
      {
        if (!PodeImprimirDocumento(id))
          ret = Json(Result.NewOk(""), JsonRequestBehavior.AllowGet);
        else
          ret = DocumentToPDF(id);
      }

      return ret;
    }

    /// <summary>
    /// Returns true only when the document exists and belongs to the caller. Clients are matched
    /// through the third party resolved from their user id; everyone else is matched on the
    /// document's user id.
    /// </summary>
    private bool PodeImprimirDocumento(long id)
    {
      var documento = DODocumento.GetByID(id);
      if (documento == null)
        return false;

      //verificar se o documento é do utilizador
      //se terceiro
      if(this.AccountType() == AuthenticationTypes.Client)
      {
        var terceiro = DOTerceiro.GetTerceiro(this.UserID());
        if(documento.refTerceiro != terceiro.ID)
          return false;
      }
      else
      {
        //se utilizador
        if(documento.refUtilizador != this.UserID())
          return false;
      }

      return true;
    }

    [MenuType(Enums.MainMenuTipos.Movimentos)]
    public ActionResult GetDocumentosByConta([DataSourceRequest] DataSourceRequest request,
      SIGE.Business.Enums.UtilizadorContaTipos TipoConta)
    {
      // Stays 0 for an account type that is neither user, reseller nor client.
      var planoId = 0L;

      DOUtilizadorConta conta = null;
      //obter conta
      if (this.AccountType() == AuthenticationTypes.User || this.AccountType() == AuthenticationTypes.UserReseller)
      {
        var user = DOUtilizador.GetById(this.UserID());

        //obter conta do tipo
        conta = user.UtilizadorContaUtilizadors.Where(p => p.Tipo == TipoConta)
          .FirstOrDefault();

        // A user with no account of the requested type gets an empty grid result.
        if (conta == null)
          return Json(new DataSourceResult());

        planoId = conta.refPlano.GetValueOrDefault();
      }
      else if (this.AccountType() == AuthenticationTypes.Client)
      {
        var terceiro = DOTerceiro.GetTerceiro(this.UserID());
        planoId = terceiro.refPlano.GetValueOrDefault();
      }

      // The aliases fill TransactionInfo properties. COALESCE prefers the document's description
      // and creation date over the plan entry's. Total is the negated Valor, and Saldo is a zero
      // placeholder that SetSaldo overwrites.
      var query = DODocumento.GetDocumentosByConta(planoId, TipoConta).Columns(
        new[]
        {
          "tblPlanoCC.PlanoCCID as ID", "DocumentoID as refDocumento",
          "refEntidade", "tblPlanoCC.Data", "COALESCE(DataCriacao,tblPlanoCC.Data) as DataCriacao",
          "COALESCE(tblDocumento.Descricao,tblPlanoCC.Descricao) as Descricao", "NomeDocumento",
          "Case when corPosto.Descricao is null or len(corPosto.Descricao)=0 then corPosto.Nome ELSE corPosto.Descricao end as Posto",
          "tbldocumento.refUtilizador as refUtilizador", "refUtilizadorConta",
          "-Valor as Total", "tblUtilizadorConta.Tipo as TipoConta",
          "CAST(0 as Money) as Saldo"
        });

      // Kendo paging and sorting are applied here, so every later loop touches only the rows of
      // the current page.
      var res = query.ToDataSourceResult<DOPlanoCC, TransactionInfo>(request);

      if (App.Parametros.Web.DocumentosMultiportal) //se estivermos em configuração multiportal
      {
        //encontrar plano do utilizador do portal principal

        var uc = App.DB2.Query<DOUtilizadorConta>()
          .Where("refPlano = @Plano and Tipo=@Tipo")
          .Parameters(new {Plano = planoId, Tipo = TipoConta})
          .FirstOrDefault();

        var lstExtended = new List<TransactionInfo>();

        //percorrer as entidades
        foreach (var entidade in App.ConnectionList)
        {
          // Principal entities are skipped; when no account was found, every entity is skipped.
          if (uc == null || (entidade.Principal.HasValue && entidade.Principal.Value))
            continue;

          using (App.ChangeEntidade(entidade))
          {
            //encontrar a conta do utilizador
            conta = App.DB2.Query<DOUtilizadorConta>()
              .Where("refUtilizador = @Utilizador and Tipo=@Tipo")
              .Parameters(new {Utilizador = uc.refUtilizador, Tipo = TipoConta})
              .FirstOrDefault();

            if (conta == null)
              continue;

            //encontrar os documentos que tenham contaPROPRIA associada
            var documentos = App.DB2.Query<DODocumento>()
              .Where("refUtilizadorConta = @UtilizadorConta and status = @Status")
              .Parameters(new {UtilizadorConta = conta.ID, Status = DocumentoStatus.DocsNormal})
              .Columns(new string[]
              {
                "DocumentoID as refDocumento", (QuabeLor.Core.Utils.ConfigUtils.GetValue<bool>("MultiEntidadeEmBaseDadosUnica", false) ? "tblDocumento.refEntidade" : "cast(" + entidade.ID.ToString() + "as bigint) as refEntidade"),
                "tblDocumento.Descricao"
              });

            List<TransactionInfo> lst = documentos.ToList<TransactionInfo>();

            lstExtended.AddRange(lst);
          }
        }

        // Iterates a copy of the page rows. TransactionInfo rows are objects whose members are
        // assigned through the iteration variable, so the edits land on the rows inside res.Data.
        foreach (
          TransactionInfo dr in
            new List<TransactionInfo>(res.Data as IEnumerable<TransactionInfo>))
        {
          string txt = dr.Descricao;
          if (!String.IsNullOrEmpty(txt) && txt.IndexOf("Transf ") > -1)
          {
            // Drops everything up to the first space in the whole description, so "Transf 123"
            // becomes "123", which is then compared for exact equality with the other entities'
            // document descriptions.
            int nSplit = txt.IndexOf(' ');
            if (nSplit > -1)
              txt = txt.Substring(nSplit + 1);

            // With duplicate descriptions the first match found wins. Unmatched rows keep their
            // own values.
            TransactionInfo drFound = lstExtended.Find(p => p.Descricao == txt);
            if (drFound == null)
              continue;

            // The row now points to the other entity's document, so its PDF and detail requests
            // target that entity.
            dr.Descricao = drFound.Descricao;
            dr.refEntidade = drFound.refEntidade;
            dr.refDocumento = drFound.refDocumento;
          }
        }
      }

      //se utilizar inseguro num pin nao pode imprimir
      if (this.GetUserInfo().PinInseguro)
      {
        // Insecure-PIN sessions may not print, so the download flag is cleared on every row of the
        // page.
        foreach (var dr in new List<TransactionInfo>(res.Data as IEnumerable<TransactionInfo>))
        {
          dr.DownloadPDF = false;
        }
      }

      Log.Debug(String.Format("UsaAAAF: {0}", App.Parametros.Gerais.UsaAAAF));

      if (App.Parametros.Gerais.UsaAAAF)
      {
        foreach (var dr in new List<TransactionInfo>(res.Data as IEnumerable<TransactionInfo>))
        {

          // Only rows from Normal accounts are checked. A row is flagged when a pending record
          // exists for its document and is not paid.
          if (dr.TipoConta == (int)UtilizadorContaTipos.Normal)
          {
            if (dr.refDocumento.HasValue)
            {
              var pend = DODocumentoPendente.GetByDocumento(dr.refDocumento.Value);
              if(pend != null && !pend.Pago)
                dr.PorPagar = true;

            }
          }
          
        }
      }

      //calcular valor para cada row

      SetSaldo(planoId, res);

      return Json(res, JsonRequestBehavior.AllowGet);
    }

    [MenuType(Enums.MainMenuTipos.Movimentos)]
    public ActionResult _NormalDetails_Read([DataSourceRequest] DataSourceRequest request, long documentoId, long entidadeId = 0)
    {
      List<DocDetails> lstCC;
      // The default entity id 0 keeps the current entity. A refused document yields an empty list,
      // not an error.
      if (entidadeId > 0)
      {
        using (App.ChangeEntidade(App.ConnectionList.Find(c => c.ID == entidadeId)))
        {
          lstCC = PodeImprimirDocumento(documentoId)
            ? DODocumento.GetDetalhesDocumento(documentoId)
            : new List<DocDetails>();
        }
      }
      else
        lstCC = PodeImprimirDocumento(documentoId)
          ? DODocumento.GetDetalhesDocumento(documentoId)
          : new List<DocDetails>();

      return Json(lstCC.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
    }

    [MenuType(Enums.MainMenuTipos.Movimentos)]
    [HttpPost]
    public ActionResult GetSaldo(SIGE.Business.Enums.UtilizadorContaTipos tipo)
    {
      DOPlano plano = null;
      if (this.AccountType() == AuthenticationTypes.User || this.AccountType() == AuthenticationTypes.UserReseller)
      {
        if (tipo == UtilizadorContaTipos.MagicMoney)
        {
          // MagicMoney balances come from the linked SIGA user; without one the result is an OK
          // carrying null.
          var userMagico = DOSIGAUtilizador.GetByIDUtilizador(this.UserID());

          if (userMagico == null)
            return Json(Result.NewOk<decimal?>(null), JsonRequestBehavior.AllowGet);

          return Json(userMagico.GetSaldoFromSIGA(5000), JsonRequestBehavior.AllowGet);
        }

        if (tipo == UtilizadorContaTipos.Continente)
        {
          // Continente balances are read from the user's supplements account.
          DOUtilizadorConta uc = DOUtilizador.GetUtilizadorContaSuplementosByUtilizador(this.UserID());
          return Json(Result.NewOk<decimal?>(DOUtilizadorSuplemento.GetSaldo(uc.ContaUtilizadorID)),
            JsonRequestBehavior.AllowGet);
        }

        // Modificação do código para ir buscar a conta correcta dependendo do tipo pedido
        DOUtilizador user = DOUtilizador.GetById(this.UserID());
        // Any other requested type uses the plan of the user's account of that type. Clients
        // always use their third party's plan, whatever type is requested.
        plano = user.GetContaByTipo(tipo);
      }
      else
      {
        var terceiro = DOTerceiro.GetTerceiro(this.UserID());
        plano = terceiro.Plano;
      }

      var saldo = DOPlano.GetSaldoByPlano(plano.ID);

      return Json(Result.NewOk<decimal?>(saldo), JsonRequestBehavior.AllowGet);
    }

    [HttpPost]
    public ActionResult GetSaldoContaNormal()
    {
      // Always reads the balance of the caller's Normal account.
      DOUtilizadorConta uc = DOUtilizador.GetUtilizadorContaNormalByUtilizador(this.UserID());
      decimal saldo = DOUtilizadorConta.GetSaldo(uc.ID,
        UtilizadorContaTipos.Normal);
      return Json(Result.NewOk(saldo), JsonRequestBehavior.AllowGet);
    }

    /// <summary>
    /// Recomputes Saldo on the page's rows in date order, then ID order. The sorted list is new,
    /// but it holds the same row objects, so the balances appear in the result whatever order the
    /// grid requested. The first row's balance is the negated plan balance at that row's date; each
    /// later row adds its own Total to the previous balance. For example, with a plan balance of
    /// -100 and Totals of 20 and -5 on the next rows, the balances are 100, 120 and 115.
    /// </summary>
    private static void SetSaldo(long planoid, DataSourceResult dr)
    {
      var lstTrans = new List<TransactionInfo>(dr.Data as IEnumerable<TransactionInfo>);

      // Modificar o saldo em conformidade com a lista ordenada!
      lstTrans =
        lstTrans.OrderBy(j => j.Data)
          .ThenBy(j => j.ID)
          .ToList();

      if (lstTrans.Count > 0)
      {
        var saldo = -DOPlanoCC.GetSaldoAData(planoid, lstTrans[0].Data);
        lstTrans[0].Saldo = saldo;

        for (int i = 1; i < lstTrans.Count; i++)
        {
          var dr1 = lstTrans[i];
          dr1.Saldo = lstTrans[i - 1].Saldo + lstTrans[i].Total;
        }
      }
    }
  }
}
