using Talberex.Int.Dashboard.Model;

namespace Talberex.Int.Dashboard.Tests
{
    /// <summary>
    /// The test database, as App.config names it, for setting up rows and reading results.
    /// </summary>
    public static class Db
    {
        public static TalberexEntities Context()
        {
            return new TalberexEntities(KeyModel.DB_CONNECTION_STRING);
        }
    }
}
