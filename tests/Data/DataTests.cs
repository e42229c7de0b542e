/*
 * Exercises the App.DB2 data layer end to end. NewUser and NewMeal insert rows, which are then
 * read back through the fluent query builder (joins, parameters, projections, grouping, paging),
 * through plain CRUD with soft delete and through transaction scopes. Further tests check that SQL
 * Server-style fragments give SQL Server's results on the PostgreSQL database. Each test makes its
 * own users with GUID-based names, or filters by the IDs it created, so rows left by other tests
 * in the shared "Database" collection never change a count. The last test reads a setting through
 * App.Parametros, first without a stored row and then with one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using Xunit;

namespace SIGE.Tests.Data
{
    /// <summary>App.DB2 and App.Parametros against the PostgreSQL database of database/setup.sh; each test makes the rows it reads.</summary>
    [Collection("Database")]
    public class DataTests
    {
        /// <summary>
        /// Target of the ToList&lt;Booking&gt; projection: columns are matched to properties by
        /// name, which is why the query aliases RefeicoesMarcadas "as Marcadas".
        /// </summary>
        public class Booking
        {
            public string Nome { get; set; }
            public int Marcadas { get; set; }
        }

        /// <summary>
        /// Receives one row of the fragment test; each property takes the column whose alias has
        /// the same name, so renaming a property means renaming its alias in the Columns call too.
        /// </summary>
        public class TSqlRow
        {
            public int Len { get; set; }
            public int Ano { get; set; }
            public DateTime Mais20 { get; set; }
            public DateTime DiaAnterior { get; set; }
            public TimeSpan Hora { get; set; }
            public string Restricoes { get; set; }
            public long Processo { get; set; }
            public decimal Custo { get; set; }
            public bool SemRestricoes { get; set; }
            public string Texto { get; set; }
            public string Lista { get; set; }
        }

        /// <summary>
        /// Without a name the user gets "T" plus a GUID, unique across runs, so lookups by name
        /// find only this row. Insert must report Ok and fills user.ID, which the callers rely on
        /// for the foreign keys.
        /// </summary>
        static DOUtilizador NewUser(string nome = null, string nomeCompleto = null)
        {
            var user = new DOUtilizador { Nome = nome ?? "T" + Guid.NewGuid().ToString("N"), NomeCompleto = nomeCompleto };
            Assert.True(App.DB2.Insert(user).Ok);
            return user;
        }

        /// <summary>
        /// Every meal gets the same fixed moment, 10:30 on one day, and a cost of 2.5. The fragment
        /// test's expected year, day, time and cost are all derived from these two values, so
        /// changing them means changing those assertions.
        /// </summary>
        static DORefeicao NewMeal(DOUtilizador user, int marcadas, long produto = 1, string restricoes = null)
        {
            var meal = new DORefeicao { refUtilizador = user.ID, refProduto = produto, RefeicoesMarcadas = marcadas, Restricoes = restricoes,
                DataRefeicao = new DateTime(2020, 3, 15, 10, 30, 0), CustoRefeicao = 2.5m };
            Assert.True(App.DB2.Insert(meal).Ok);
            return meal;
        }

        [Fact]
        public void JoinWithParametersProjectsToAnotherType()
        {
            // The apostrophe makes the name break the SQL text if it were spliced in rather than
            // passed as @nome, so a correct result shows the parameter path works.
            var user = NewUser("O'Neil " + Guid.NewGuid().ToString("N"));
            NewMeal(user, 2);
            NewMeal(user, 1);
            // This third meal of 7 is soft-deleted right after insert; the expected result below
            // proves the join leaves out deleted rows of the joined table.
            App.DB2.SoftDelete(NewMeal(user, 7));

            // Join, filter, projection and order are all combined here, and ToList<Booking> maps
            // the two selected columns onto Booking instead of DOUtilizador.
            var rows = App.DB2.Query<DOUtilizador>()
                .InnerJoin<DORefeicao>("tblRefeicao.refUtilizador = tblUtilizador.UtilizadorID")
                .Where("tblUtilizador.Nome = @nome").Parameters(new { nome = user.Nome })
                .Columns("tblUtilizador.Nome", "tblRefeicao.RefeicoesMarcadas as Marcadas")
                .OrderBy("Marcadas")
                .ToList<Booking>();

            // OrderBy on the alias sorts 1 before 2; a 7 here would mean the soft-deleted meal
            // leaked through.
            Assert.Equal(new[] { 1, 2 }, rows.Select(r => r.Marcadas));
            Assert.All(rows, r => Assert.Equal(user.Nome, r.Nome));
        }

        [Fact]
        public void GroupByKeepsTheGroupsThatHavingAllowsAlsoAsAJoinedSubquery()
        {
            DOUtilizador two = NewUser(), one = NewUser(), other = NewUser();
            NewMeal(two, 1);
            NewMeal(two, 2);
            NewMeal(one, 1);
            NewMeal(other, 5);
            // totals is only built, not run; it becomes a subquery below. Per user the sums are 3
            // for two, 1 for one and 5 for other, and Having "> 1" drops one.
            var totals = App.DB2.Query<DORefeicao>().GroupBy("refUtilizador").Columns("refUtilizador", "sum(RefeicoesMarcadas) as Soma")
                .Having("sum(RefeicoesMarcadas) > @min").Parameters(new { min = 1 });

            // The In list keeps two and one, and the inner join with totals drops one because its
            // group was filtered out, so only two's sum of 3 remains. Other's 5 is excluded by the
            // In list.
            var sums = App.DB2.Query<DOUtilizador>().InnerJoin(totals, "totals", "totals.refUtilizador = tblUtilizador.UtilizadorID")
                .In("tblUtilizador.UtilizadorID", new List<long> { two.ID, one.ID }).Columns("totals.Soma").ToValueList<long>("");

            // ToValueList<long> yields nullable values, hence the long?[] comparison.
            Assert.Equal(new long?[] { 3 }, sums);
        }

        [Fact]
        public void PageReturnsTheRowsOfThatPage()
        {
            var user = NewUser();
            for (int i = 1; i <= 5; i++) NewMeal(user, i);
            // A function rather than one query object, so each assertion starts from the same
            // unpaged query sorted by RefeicoesMarcadas, whose values are 1 to 5.
            Func<BaseQuery<DORefeicao>> query = () => App.DB2.Query<DORefeicao>().Where("refUtilizador = @id").Parameters(new { id = user.ID }).OrderBy("RefeicoesMarcadas");

            // The first argument is the rows per page and the second the page number: Page(2, 2)
            // skips two rows and gives 3 and 4. Page(2, 3) skips four and gives only the last row,
            // 5.
            Assert.Equal(new[] { 3, 4 }, query().Page(2, 2).Select(r => r.RefeicoesMarcadas));
            Assert.Equal(new[] { 5 }, query().Page(2, 3).Select(r => r.RefeicoesMarcadas));
            // Count is taken on a fresh, unpaged query, so it sees all five meals.
            Assert.Equal(5, query().Count());
        }

        [Fact]
        public void InsertUpdateUpdatePropertiesAndSoftDelete()
        {
            var user = NewUser();
            // A non-zero ID shows Insert wrote the generated key back into the object.
            Assert.NotEqual(0, user.ID);

            user.NomeCompleto = "Nome Completo";
            Assert.True(App.DB2.Update(user).Ok);
            // UpdateProperties writes only Email on the row with that key; the read-back still
            // holds the NomeCompleto set by Update and the original Nome.
            Assert.True(App.DB2.UpdateProperties<DOUtilizador>(new { Email = "a@b.pt" }, user.ID).Ok);
            var read = App.DB2.FindByKey<DOUtilizador>(user.ID);
            Assert.Equal("Nome Completo", read.NomeCompleto);
            Assert.Equal("a@b.pt", read.Email);
            Assert.Equal(user.Nome, read.Nome);

            // After the soft delete the row is hidden from both FindByKey and FindByReference,
            // though nothing here shows it was physically removed.
            Assert.True(App.DB2.SoftDelete(read).Ok);
            Assert.Null(App.DB2.FindByKey<DOUtilizador>(user.ID));
            Assert.False(App.DB2.FindByReference<DOUtilizador>("Nome", user.Nome).Any());
            // Key 0 matches no row, so the update reports failure rather than success.
            Assert.False(App.DB2.UpdateProperties<DOUtilizador>(new { Email = "x" }, 0).Ok);
        }

        [Fact]
        public void TransactionScopeCommitsOnlyWhenCompleted()
        {
            DOUtilizador discarded, kept;
            // Disposed without Complete, this scope rolls back everything done inside it, although
            // the reads inside the scope already see the uncommitted user and email.
            using (App.DB2.GetTransationScope())
            {
                discarded = NewUser();
                Assert.True(App.DB2.UpdateProperties<DOUtilizador>(new { Email = "x@y.pt" }, discarded.ID).Ok);
                Assert.NotNull(App.DB2.FindByKey<DOUtilizador>(discarded.ID));
            }
            // Complete before disposal is what makes the second insert stick.
            using (var scope = App.DB2.GetTransationScope())
            {
                kept = NewUser();
                scope.Complete();
            }

            // The discarded user's ID was assigned inside the rolled-back transaction, so no row
            // with it exists afterwards.
            Assert.Null(App.DB2.FindByKey<DOUtilizador>(discarded.ID));
            Assert.NotNull(App.DB2.FindByKey<DOUtilizador>(kept.ID));
        }

        [Fact]
        public void TSqlFragmentsGiveWhatSqlServerGives()
        {
            // The trailing space in "Ana " and the accents in the full name feed the LEN and
            // accent-insensitive checks below.
            var user = NewUser("Ana ", "João Conceição " + Guid.NewGuid().ToString("N"));
            // Three meals with different restrictions: the join keeps only the one without
            // restrictions, which is the meal of 2, while the Lista subquery sees all three.
            NewMeal(user, 2, restricoes: null);
            NewMeal(user, 1, restricoes: "Lactose");
            NewMeal(user, 1, restricoes: "Glúten");

            var row = App.DB2.Query<DOUtilizador>()
                .InnerJoin<DORefeicao>("tblRefeicao.refUtilizador = tblUtilizador.UtilizadorID and tblRefeicao.Restricoes is null")
                .Where("tblUtilizador.UtilizadorID = @id and tblUtilizador.deleted = 0 and Coalesce(tblRefeicao.IsMulta,0) = 0 and tblRefeicao.DataRefeicao < GETDATE()")
                .Where("cast(coalesce(tblUtilizador.Processo, 1) as bit) = 1 and (tblUtilizador.NomeCompleto COLLATE Latin1_general_CI_AI like @text COLLATE Latin1_general_CI_AI)")
                .Parameters(new { id = user.ID, text = "%joao CONCEICAO%" })
                .Columns("LEN(tblUtilizador.Nome) as Len", "YEAR(tblRefeicao.DataRefeicao) as Ano",
                    "DATEADD(d, 20, tblRefeicao.DataRefeicao) as Mais20", "dateadd(d, -1, cast(tblRefeicao.DataRefeicao as date)) as DiaAnterior",
                    "cast(tblRefeicao.DataRefeicao as time) as Hora", "ISNULL(tblRefeicao.Restricoes, 'nenhuma') as Restricoes",
                    "IsNull(tblUtilizador.Processo, 0) as Processo", "CAST(tblRefeicao.CustoRefeicao AS Money) as Custo",
                    "case when tblRefeicao.Restricoes is null then Cast(1 as bit) else Cast(0 as bit) end as SemRestricoes",
                    "tblUtilizador.Nome + '- ' + CAST(tblRefeicao.RefeicoesMarcadas AS VARCHAR) as Texto",
                    @"COALESCE(SUBSTRING((SELECT distinct ', ' + R.Restricoes FROM tblRefeicao R
                        WHERE R.refUtilizador = tblUtilizador.UtilizadorID AND R.deleted = 0 FOR XML PATH('')), 3, 1000), '') AS Lista")
                .FirstOrDefault<TSqlRow>();

            // LEN ignores trailing spaces as SQL Server does, so "Ana " counts 3.
            Assert.Equal(3, row.Len);
            Assert.Equal(2020, row.Ano);
            // DATEADD of 20 days moves the meal's date and keeps its 10:30 time.
            Assert.Equal(new DateTime(2020, 4, 4, 10, 30, 0), row.Mais20);
            // Casting to date drops the time before subtracting a day, so the result is midnight
            // of the previous day.
            Assert.Equal(new DateTime(2020, 3, 14), row.DiaAnterior);
            Assert.Equal(new TimeSpan(10, 30, 0), row.Hora);
            // The joined meal has no restrictions, so ISNULL gives the fallback text.
            Assert.Equal("nenhuma", row.Restricoes);
            // Processo is null for this user, so IsNull gives 0.
            Assert.Equal(0, row.Processo);
            Assert.Equal(2.5m, row.Custo);
            Assert.True(row.SemRestricoes);
            // "Ana " + "- " + "2" gives "Ana - 2": the name keeps its trailing space, unlike in
            // LEN.
            Assert.Equal("Ana - 2", row.Texto);
            // Each non-null restriction is prefixed with ", " and joined by FOR XML PATH, while
            // the null one drops out because concatenation with null is null. SUBSTRING from
            // position 3 then cuts the leading ", ".
            Assert.Equal("Glúten, Lactose", row.Lista);
            // App.DB2.Now is the database's clock, expected within a minute of the test machine's.
            Assert.InRange(App.DB2.Now, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void SettingFallsBackToItsDefaultWithoutARow()
        {
            // With no stored row the property falls back to its default of 4.
            App.DB2.Delete<DOConfigParam>("Chave = @c", new { c = "NumeroDeAlgarismosDoPin" });
            Assert.Equal(4, App.Parametros.Gerais.NumeroDeAlgarismosDoPin);

            // The inserted row must be seen on the very next read, giving 6.
            App.DB2.Insert(new DOConfigParam { Chave = "NumeroDeAlgarismosDoPin", Valor = "6" });
            try
            {
                Assert.Equal(6, App.Parametros.Gerais.NumeroDeAlgarismosDoPin);
            }
            finally
            {
                // Runs even when the assertion fails, so later tests again see no row and the
                // default.
                App.DB2.Delete<DOConfigParam>("Chave = @c", new { c = "NumeroDeAlgarismosDoPin" });
            }
        }
    }
}
