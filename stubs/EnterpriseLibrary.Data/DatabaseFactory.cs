// Stand-in for the Enterprise Library Data block: the name is the connection string itself.
namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public static class DatabaseFactory
    {
        public static Database CreateDatabase(string name, bool throwIfMissing)
        {
            return new Database(name);
        }
    }
}
