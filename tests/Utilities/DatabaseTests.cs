/*
 * Exercises the parameter store end to end against a test database built from the script below.
 * Most tests rebuild the database, set the static current user id in Cl_ProgramProperties, write
 * values through a Cl_ParameterBase subclass, and read them back through a new instance. The
 * nested subclasses declare parameter sets under program ids 77, 78 and 79 that differ in default
 * value, scope type and whether null is allowed. The user id is shared static state, so each test
 * sets it before creating parameter objects. Later tests cover migration from the old parameter
 * table, the database manager's table and value checks, and the error raised for a database that
 * does not exist.
 */
using System;
using System.Data.SqlClient;
using elmeTia.Utilities;
using elmeTia.Utilities.Parameter;
using elmeTia.Utilities.Parameter.Utilities;
using Tests.Support;
using Xunit;

namespace Tests.Utilities
{
    public class DatabaseTests
    {
        /// <summary>
        /// Passed to TestDatabase.Create; after it runs, every table the tests query or seed
        /// exists.
        /// </summary>
        private const string cnsScript = "elmeTia.Utilities/Scripts/elmeTia.Utilities.sql";

        /// <summary>
        /// Four parameters under program 77, one per default value type: Folder takes the overload
        /// without a type, Login is per user, Drukarka per workstation and Okno per user and
        /// workstation. The first test relies on this spread to show which values follow the user
        /// id.
        /// </summary>
        private class Cl_TestParameters : Cl_ParameterBase
        {
            public Cl_TestParameters() : base(77) { }

            protected override void Init()
            {
                InitParam("Folder", (object)"C:\\EDI");
                InitParam("Login", (object)"jan", E_DefaultValueType.User);
                InitParam("Drukarka", (object)"PDF", E_DefaultValueType.Workstation);
                InitParam("Okno", (object)"max", E_DefaultValueType.UserWorkstation);
            }
        }

        /// <summary>
        /// Program 78 with two parameters that have no default, one through the overload without a
        /// value and one with an explicit null scoped per user, so validation fails until both are
        /// filled.
        /// </summary>
        private class Cl_RequiredParameters : Cl_ParameterBase
        {
            public Cl_RequiredParameters() : base(78) { }

            protected override void Init()
            {
                InitParam("Serwer");
                InitParam("Haslo", (object)null, E_DefaultValueType.User);
            }
        }

        /// <summary>
        /// Reuses program 77 and the name Folder but declares it per user, so a row saved by
        /// Cl_TestParameters carries a different type than this declaration.
        /// </summary>
        private class Cl_RetypedParameters : Cl_ParameterBase
        {
            public Cl_RetypedParameters() : base(77) { }

            protected override void Init()
            {
                InitParam("Folder", (object)"C:\\EDI", E_DefaultValueType.User);
            }
        }

        /// <summary>
        /// Program 79: Uwagi is declared through InitAllowNullParam so leaving it empty still
        /// passes validation, while Kopie and Podglad get text defaults that the test overwrites
        /// with an int and a bool.
        /// </summary>
        private class Cl_OptionalParameters : Cl_ParameterBase
        {
            public Cl_OptionalParameters() : base(79) { }

            protected override void Init()
            {
                InitAllowNullParam("Uwagi", "Uwagi do zamówień");
                InitParam("Kopie", (object)"1");
                InitParam("Podglad", (object)"False", E_DefaultValueType.User);
            }
        }

        [Fact]
        public void SaveParameters_EachScope_IsReadBackByNewInstanceForItsUserAndWorkstation()
        {
            TestDatabase.Create(cnsScript);
            // Set before any parameter object is used, because user-scoped and
            // user-workstation-scoped values are stored under this id, as the switch to 6 below
            // shows.
            Cl_ProgramProperties.vrsUserId = 5;
            var vrlParameters = new Cl_TestParameters();
            vrlParameters["Folder"] = "D:\\Out";
            vrlParameters["Login"] = "anna";
            vrlParameters["Drukarka"] = "Laser";
            vrlParameters["Okno"] = "min";
            vrlParameters.SaveParameters();

            var vrlRead = new Cl_TestParameters();
            Assert.Equal(new object[] { "D:\\Out", "anna", "Laser", "min" }, new[] { vrlRead["Folder"], vrlRead["Login"], vrlRead["Drukarka"], vrlRead["Okno"] });

            // Under user 6 a new instance still sees the saved Folder and Drukarka, but Login and
            // Okno fall back to their declared defaults, so those two scopes are kept per user
            // while the other two are shared on this workstation.
            Cl_ProgramProperties.vrsUserId = 6;
            var vrlOtherUser = new Cl_TestParameters();
            Assert.Equal(new object[] { "D:\\Out", "jan", "Laser", "max" }, new[] { vrlOtherUser["Folder"], vrlOtherUser["Login"], vrlOtherUser["Drukarka"], vrlOtherUser["Okno"] });
        }

        [Fact]
        public void SaveParameters_RequiredValueMissing_IsRefusedUntilFilled()
        {
            TestDatabase.Create(cnsScript);
            Cl_ProgramProperties.vrsUserId = 5;
            var vrlParameters = new Cl_RequiredParameters();

            // Both parameters are still null, so validation fails and saving throws; the message
            // names every missing parameter, not only the first.
            Assert.False(vrlParameters.AreParametersValid());
            var vrlError = Assert.Throws<InvalidOperationException>(() => vrlParameters.SaveParameters());
            Assert.Contains("Serwer", vrlError.Message);
            Assert.Contains("Haslo", vrlError.Message);

            // Once both values are filled, validation passes, saving succeeds and a fresh instance
            // reads Serwer back from the database.
            vrlParameters["Serwer"] = "srv";
            vrlParameters["Haslo"] = "tajne";
            Assert.True(vrlParameters.AreParametersValid());
            vrlParameters.SaveParameters();
            Assert.Equal("srv", new Cl_RequiredParameters()["Serwer"]);
        }

        [Fact]
        public void Parameters_EmptyAllowNullAndNonTextValues_AreValidAndSaved()
        {
            TestDatabase.Create(cnsScript);
            Cl_ProgramProperties.vrsUserId = 5;
            var vrlParameters = new Cl_OptionalParameters();
            Assert.True(vrlParameters.AreParametersValid());

            // Non-string values are accepted and come back as text: 3 is read as "3" and true as
            // "True", while the untouched Uwagi stays null.
            vrlParameters["Kopie"] = 3;
            vrlParameters["Podglad"] = true;
            vrlParameters.SaveParameters();

            var vrlRead = new Cl_OptionalParameters();
            Assert.Equal(new object[] { null, "3", "True" }, new[] { vrlRead["Uwagi"], vrlRead["Kopie"], vrlRead["Podglad"] });
        }

        [Fact]
        public void Init_StoredRowOfAnotherType_GivesWayToTheDeclaredOne()
        {
            TestDatabase.Create(cnsScript);
            Cl_ProgramProperties.vrsUserId = 5;
            // Saving the defaults stores Folder under program 77 with its global type, so the
            // declaration below finds a stored row whose type differs from its own; the test
            // expects the declared type to win and the new value to round-trip.
            new Cl_TestParameters().SaveParameters();

            var vrlParameters = new Cl_RetypedParameters();
            vrlParameters["Folder"] = "D:\\Moje";
            vrlParameters.SaveParameters();

            Assert.Equal("D:\\Moje", new Cl_RetypedParameters()["Folder"]);
        }

        [Fact]
        public void UpdateParameter_TextValidationRule_IsSavedAndReadBack()
        {
            TestDatabase.Create(cnsScript);
            Cl_ProgramProperties.vrsUserId = 5;
            // Bypasses the parameter classes and uses the business model directly to show that the
            // regular expression in ValidationRule is stored and loaded unchanged.
            var vrlModel = new elmeTia.Utilities.Parameter.Business.ClM_Parameter();

            vrlModel.UpdateParameter(new elmeTia.Utilities.Parameter.Entity.ClE_Parameter { Name = "Kod", ProgramId = 77, TypeEnum = E_DefaultValueType.Global, ValidationRule = "^[0-9]+$" });

            Assert.Equal("^[0-9]+$", vrlModel.LoadParameter(0, 77, "Kod").ValidationRule);
        }

        [Fact]
        public void Constructor_OldParameterTable_MigratesProgramRowsOnce()
        {
            string vrlConnectionString = TestDatabase.Create(cnsScript);
            // Seeds the old table with a Folder row for program 77 and one for program 78 before
            // any parameter object touches the database.
            using (var vrlConnection = new SqlConnection(vrlConnectionString))
            using (var vrlCommand = new SqlCommand("INSERT INTO tb_prm_Parametr (pa_nazwa, pa_wartosc, pa_prid) VALUES ('Folder', 'E:\\Stare', 77), ('Folder', 'F:\\Inny', 78)", vrlConnection))
            {
                vrlConnection.Open();
                vrlCommand.ExecuteNonQuery();
            }
            Cl_ProgramProperties.vrsUserId = 5;

            // The first instance for program 77 reads the value migrated from the old table; the
            // second construction checks that migration does not copy the rows again.
            Assert.Equal("E:\\Stare", new Cl_TestParameters()["Folder"]);
            new Cl_TestParameters();

            var vrlDatabase = new Cl_DatabaseManager();
            // The counts show the program 77 value copied exactly once and the program 78 row left
            // in the old table.
            Assert.Equal(1, vrlDatabase.CheckValueExistsInDatabase("tb_par_Parameter", "pa_defaultvalue", "E:\\Stare"));
            Assert.Equal(0, vrlDatabase.CheckValueExistsInDatabase("tb_par_Parameter", "pa_defaultvalue", "F:\\Inny"));
            Assert.Equal(0, vrlDatabase.CheckValueExistsInDatabase("tb_par_Parameter", "pa_defaultvalue", "E:\\Stare", 1));
        }

        [Fact]
        public void IsTableExists_IgnoresCase_AndIsFalseForMissingTableOrDatabase()
        {
            string vrlConnectionString = TestDatabase.Create(cnsScript);
            var vrlDatabase = new Cl_DatabaseManager(vrlConnectionString);

            // The name lookup ignores case, an unknown table gives false, and a connection string
            // naming a database that does not exist also gives false rather than throwing.
            Assert.True(vrlDatabase.IsTableExists("TB_PAR_PARAMETER"));
            Assert.False(vrlDatabase.IsTableExists("tb_par_Brak"));
            Assert.False(new Cl_DatabaseManager(TestDatabase.ConnectionString("BrakBazy")).IsTableExists("tb_par_Parameter"));
        }

        [Fact]
        public void Parameters_MissingDatabase_ThrowsTheServersLoginError()
        {
            // The connection settings are static, so pointing them at a database that does not
            // exist affects every parameter object created afterwards.
            Cl_Connection.ConnectionType = E_ConnectionType.ConnectionString;
            Cl_Connection.ConnectionString = TestDatabase.ConnectionString("BrakBazy");
            Cl_ProgramProperties.vrsUserId = 5;
            var vrlParameters = new Cl_TestParameters();

            // The failure surfaces on the first indexer read rather than in the constructor, and
            // reaches the caller as the server's own SqlException with error number 4060.
            Assert.Equal(4060, Assert.Throws<SqlException>(() => vrlParameters["Folder"]).Number);
        }
    }
}
