namespace SIGE.Business.Apps
{
    public static partial class App
    {
        /// <summary>The support team's master sign-in. No such credential is part of this installation: none is accepted.</summary>
        public static bool CheckIsQuabelorUser(string login, string senha)
        {
            return false;
        }

        /// <summary>The installation administrator's master sign-in. No such credential is part of this installation: none is accepted.</summary>
        public static bool CheckIsAdminUser(string login, string senha)
        {
            return false;
        }
    }
}
