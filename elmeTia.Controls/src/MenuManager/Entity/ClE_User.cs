/*
 * Plain record for one user row, with id, identity and name.
 */
namespace elmeTia.Controls.MenuManager.Entity
{
    public class ClE_User
    {
        public int Id { get; set; }
        public string Identity { get; set; }
        public string Name { get; set; }
    }
}
