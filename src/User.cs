/*
 * A serializable user record with an id, a name and an administrator flag.
 */
namespace Users
{
    [System.Serializable]
    public class User
    {
        public string id;
        public string name;
        public bool IsAdministrator;
    }
}
