// Stand-in for the client of a Hikvision licence-plate camera (a device at a configured address, not part of this code).
// No camera is read: it has no plate to give.
namespace QuabeLor.Core.Hardware
{
    public class CamaraHikvision
    {
        public CamaraHikvision(string endereco, string utilizador, string senha, int timeoutSegundos)
        {
        }

        /// <summary>The plate the camera read last, with the name of its picture: none here.</summary>
        public Matricula ObterMatricula()
        {
            return null;
        }

        /// <summary>The picture of that name.</summary>
        public byte[] ObterFotoMatricula(string picName)
        {
            return null;
        }
    }

    public class Matricula
    {
        public string PicName { get; set; }
        public string PlateNumber { get; set; }
    }
}
