using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Microsoft.SqlServer.Management.Common;
using TORRADOR.ExpenseLogger.DomainModel.Concrete;
using TORRADOR.ExpenseLogger.DomainModel.Entities;

namespace TORRADOR.Tests
{
    /// <summary>
    /// The Expenses database on the SQL Server stand-in, made once per run by the setup scripts,
    /// each on its own connection as SetupController.RunScript runs them.
    /// </summary>
    public static class Database
    {
        public const string Master = "Data Source=127.0.0.1;User ID=sa;Password=test";

        private static readonly Lazy<bool> s_created = new Lazy<bool>(() =>
        {
            foreach (var script in Directory.GetFiles(Path.Combine(Repo.Root, "007_TORRADOR/Etc/SqlDB"), "*.sql").OrderBy(f => f, StringComparer.Ordinal))
            {
                using (var connection = new SqlConnection(Master))
                {
                    connection.Open();
                    new ServerConnection(connection).ExecuteNonQuery(File.ReadAllText(script));
                }
            }
            return true;
        });

        /// <summary>
        /// A repository on the made database, its user a new verified user of its own.
        /// </summary>
        public static SqlRepository NewRepository(string usernamePrefix = "u")
        {
            var created = s_created.Value;
            var repository = new SqlRepository();
            var user = NewUser(repository, usernamePrefix);
            repository.SetRepositoryUser(user.Username);
            return repository;
        }

        public static User NewUser(SqlRepository repository, string usernamePrefix)
        {
            var name = usernamePrefix + Guid.NewGuid().ToString("N").Substring(0, 12);
            var user = new User
            {
                Name = "Name " + name, Username = name, Password = "secret1", Email = name + "@localhost",
                SecretQuestion = "Colour?", SecretAnswer = "Blue", MemberSince = DateTime.Now,
                VerifyGuid = Guid.NewGuid().ToString(), Verified = true
            };
            repository.SaveUser(user);
            return user;
        }
    }
}
