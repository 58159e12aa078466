/*
 * Holds the server and credentials entered when setting up the database.
 */
namespace TORRADOR.ExpenseLogger.WebUI.Models.Setup {
    public class SetupDatabaseViewModel {
        public string Server { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
