namespace SIGEPorteiro.Models
{
    /// <summary>The custom wizard's form (Porteiro/CustomWizardForm): it posts no field this build reads.</summary>
    public class Wizard1ViewModel
    {
    }
}
