using System;
using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>An allergen a dish or product has: its kind, name and what is said of it.</summary>
    public class Alergenico
    {
        public AlergenicoCategorias Categoria { get; set; }
        public string Descricao { get; set; }
        public string Valor { get; set; }
    }

    /// <summary>The allergens of a schedule's dishes (by dish, with the dish's name) and until when it may be cancelled.</summary>
    public class AlergenicosEmenta
    {
        public List<Alergenico> Prato1 { get; set; }
        public string NomePrato1 { get; set; }
        public List<Alergenico> Prato2 { get; set; }
        public string NomePrato2 { get; set; }
        public List<Alergenico> Sopa { get; set; }
        public string NomeSopa { get; set; }
        public List<Alergenico> Sobremesa { get; set; }
        public string NomeSobremesa { get; set; }
        public List<Alergenico> Outros { get; set; }
        public string NomeOutros { get; set; }
        public string NotaDesmarcarRefeicao { get; set; }
    }

    /// <summary>A component of a schedule's menu with its product's allergens.</summary>
    public class AlergenicosMenuAgenda
    {
        public string Nome { get; set; }
        public string TipoString { get; set; }
        public MenuComponenteTipos Tipo { get; set; }
        public List<Alergenico> Outros { get; set; }
    }

    /// <summary>What declares the 14 allergens (a dish of the menus, a product): one flag each.</summary>
    public abstract class ComAlergenicos : DataObject
    {
        public bool Gluten { get; set; }
        public bool Crustaceos { get; set; }
        public bool Ovos { get; set; }
        public bool Peixes { get; set; }
        public bool Amendoins { get; set; }
        public bool Soja { get; set; }
        public bool Leite { get; set; }
        public bool FrutosDeCasca { get; set; }
        public bool Aipo { get; set; }
        public bool Mostarda { get; set; }
        public bool Sesamo { get; set; }
        public bool Sulfitos { get; set; }
        public bool Tremoco { get; set; }
        public bool Moluscos { get; set; }

        /// <summary>The allergens it has.</summary>
        public List<Alergenico> GetAlergenicos()
        {
            var lista = new List<Alergenico>();
            foreach (AlergenicoCategorias categoria in Enum.GetValues(typeof(AlergenicoCategorias)))
                if ((bool)GetType().GetProperty(categoria.ToString()).GetValue(this))
                    lista.Add(new Alergenico { Categoria = categoria, Descricao = EnumTranslator.Translate(categoria), Valor = "Contém" });
            return lista;
        }
    }
}
