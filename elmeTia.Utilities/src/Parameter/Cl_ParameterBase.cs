/*
 * Keeps one program's parameters in memory and writes them back to the database. Construction
 * checks the user id and program id, then copies rows from an older parameter table. The first
 * load runs ReloadParameters. It reads the stored definitions and their scoped values, then runs
 * the subclass Init, which declares each parameter through InitParam. Anything Init did not
 * declare is then dropped. Global parameters keep their value in the definition's DefaultValue.
 * User, workstation and user-workstation parameters keep it in a separate value row, which the
 * indexer reads and writes and SaveParameters stores in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Transactions;
using elmeTia.Utilities.Parameter.Business;
using elmeTia.Utilities.Parameter.Entity;
using elmeTia.Utilities.Parameter.Utilities;
using elmeTia.Utilities.Utilities;

namespace elmeTia.Utilities.Parameter
{
    public abstract class Cl_ParameterBase
    {
        private readonly int vrcProgramId;
        /// <summary>
        /// Names declared by Init during the current load, cleared on each reload. A name declared
        /// twice appears twice, which does not change the Contains check.
        /// </summary>
        private readonly ICollection<string> vrcInitializedParameters = new List<string>();
        /// <summary>
        /// Stays null until the first load, and every public entry point tests for null to trigger
        /// that load. Each value is null for Global parameters.
        /// </summary>
        private Dictionary<Entity.ClE_Parameter, ClE_ParameterValue> vrcParameters;

        public Cl_ParameterBase(I_LicenseDetails vrpLicense) : this(vrpLicense.ProgramId) {}

        public Cl_ParameterBase(Int32 vrpProgramId)
        {
            vrcProgramId = vrpProgramId;

            // The static user id must be set before any subclass is built, and it is checked
            // before the program id.
            if (Cl_ProgramProperties.vrsUserId == 0)
            {
                throw new ArgumentException("Należy zainicjalizować UserId.");
            }

            if (vrcProgramId == 0)
            {
                throw new ArgumentException("ProgramId nie może być równe 0.");
            }

            // Runs on every construction, before any parameters are loaded.
            UpdateOldParameters(vrcProgramId);
        }

        protected void UpdateOldParameters(Int32 vrpProgramId)
        {
            using (Cl_Connection _conn = new Cl_Connection())
            using (SqlCommand _comm = new SqlCommand())
            {
                Cl_DatabaseManager _database = new Cl_DatabaseManager();

                // The copy is skipped unless both the old and the new table exist.
                if (_database.IsTableExists("tb_prm_Parametr") && _database.IsTableExists("tb_par_Parameter"))
                {
                    _comm.Connection = _conn.GetConnection();
                    // Rows are copied only while the new table has none for this program, so later
                    // constructions insert nothing. The program id is an int, so formatting it
                    // into the SQL yields only digits.
                    _comm.CommandText = String.Format(
                        "IF ((SELECT COUNT(*) FROM tb_par_Parameter WHERE pa_prid = {0}) = 0) " +
                        "BEGIN INSERT INTO tb_par_Parameter (pa_name, pa_defaultvalue, pa_desc, pa_prid, pa_type, pa_level, pa_us_idins, pa_usnameins, pa_dateins, pa_us_idupd, pa_usnameupd, pa_dateupd, pa_timestamp) SELECT pa_nazwa, pa_wartosc, ISNULL(pa_opis, ''), pa_prid, 1, 1, ISNULL(pa_uz_idins, 0), ISNULL(pa_uznazwains,''), ISNULL(pa_datains,GETDATE()), pa_uz_idupd, pa_uznazwaupd, pa_dataupd, GETDATE() FROM tb_prm_Parametr WHERE pa_prid = {0} END",
                        vrpProgramId);
                    _comm.ExecuteNonQuery();
                }
            }
        }

        protected abstract void Init();

        public void ReloadParameters()
        {
            // A fresh dictionary is created and the declared names are cleared, so nothing from an
            // earlier load survives.
            vrcParameters = new Dictionary<Entity.ClE_Parameter, ClE_ParameterValue>();
            vrcInitializedParameters.Clear();

            Business.ClM_Parameter _modelParameter = new Business.ClM_Parameter();
            List<Entity.ClE_Parameter> _parameters = _modelParameter.LoadParameters(0, vrcProgramId, String.Empty).ToList();

            foreach (Entity.ClE_Parameter _parameter in _parameters)
            {
                // Each definition returned for this program gets its scoped value row, or null.
                vrcParameters.Add(_parameter, LoadParam(_parameter));
            }

            // Init runs after loading so InitParam can match stored rows. Because vrcParameters is
            // already non-null here, InitParam does not start another reload.
            Init();

            // Only parameters declared in Init remain, so SaveParameters writes nothing else.
            RemoveNonValidParams();
        }

        private void RemoveNonValidParams()
        {
            // The matches are copied to a list first, because removing from a dictionary while
            // enumerating it throws.
            List<KeyValuePair<Entity.ClE_Parameter, ClE_ParameterValue>> _toRemove = vrcParameters.Where(p => !vrcInitializedParameters.Contains(p.Key.Name)).ToList();

            foreach (KeyValuePair<Entity.ClE_Parameter, ClE_ParameterValue> _param in _toRemove)
            {
                vrcParameters.Remove(_param.Key);
            }
        }

        private ClE_ParameterValue LoadParam(Entity.ClE_Parameter vrpDefaultParam)
        {
            ClM_ParameterValue _modelParameterValue = new ClM_ParameterValue();
            // Each scope queries with the current user id, the machine name, or both, passing 0 or
            // an empty string for the part it does not use. An unknown type throws.
            switch (vrpDefaultParam.TypeEnum)
            {
                case E_DefaultValueType.Global:
                    // Global parameters have no value row; their value is the definition's
                    // DefaultValue.
                    return null;

                case E_DefaultValueType.User:
                    return _modelParameterValue.LoadParameter(0, vrpDefaultParam.Id, Cl_ProgramProperties.vrsUserId, String.Empty);

                case E_DefaultValueType.Workstation:
                    return _modelParameterValue.LoadParameter(0, vrpDefaultParam.Id, 0, Environment.MachineName);

                case E_DefaultValueType.UserWorkstation:
                    return _modelParameterValue.LoadParameter(0, vrpDefaultParam.Id, Cl_ProgramProperties.vrsUserId, Environment.MachineName);

                default:
                    throw new ArgumentException("Nieprawidłowy typ");
            }
        }

        protected void InitParam(String vrpParamName, Object vrpDefaultValue = null, E_DefaultValueType vrpType = E_DefaultValueType.Global, String vrpDescription = "", Boolean vrpAllowNullParam = false)
        {
            if (vrcParameters == null)
            {
                ReloadParameters();
            }

            // A default of 5 becomes "5", and null stays null.
            String _defaultValue = vrpDefaultValue == null ? null : vrpDefaultValue.ToString();
            // Lookup matches name, program and type, so a stored row with the same name but
            // another type is not matched; it is dropped from memory, like rows Init does not
            // declare, and the declared type is added or kept.
            KeyValuePair<Entity.ClE_Parameter, ClE_ParameterValue> _pair = vrcParameters.SingleOrDefault(p => p.Key.Name == vrpParamName && p.Key.ProgramId == vrcProgramId && p.Key.TypeEnum == vrpType);
            foreach (Entity.ClE_Parameter _other in vrcParameters.Keys.Where(p => p.Name == vrpParamName && p.TypeEnum != vrpType).ToList())
                vrcParameters.Remove(_other);

            // SingleOrDefault returns a pair with a null Key when nothing matches, and it throws
            // if two definitions match.
            if (_pair.Key == null)
            {
                Entity.ClE_Parameter _newParameter = CreateDefault(vrpParamName, _defaultValue, vrpType, vrpDescription, vrpAllowNullParam);
                ClE_ParameterValue _newValue = CreateDefaultValue(_newParameter);

                vrcParameters.Add(_newParameter, _newValue);
            }
            else
            {
                // An existing Global definition keeps its stored DefaultValue, which is its
                // current value. Other types take the default from code. The description and
                // allow-null flag always come from code.
                UpdateDefault(_pair.Key, _defaultValue, vrpDescription);
                _pair.Key.AllowNullValue = vrpAllowNullParam;
                
                // A scoped parameter with no stored row for this user or machine gets one built
                // from its default.
                if (_pair.Value == null)
                {
                    vrcParameters[_pair.Key] = CreateDefaultValue(_pair.Key);
                }
            }

            vrcInitializedParameters.Add(vrpParamName);
        }

        /// <summary>
        /// Same as the main overload with the description second. Null is never allowed.
        /// </summary>
        protected void InitParam(String vrpParamName, String vrpDescription, Object vrpDefaultValue = null, E_DefaultValueType vrpType = E_DefaultValueType.Global)
        {
            InitParam(vrpParamName, vrpDefaultValue, vrpType, vrpDescription);
        }

        protected void InitAllowNullParam(String vrpParamName, String vrpDescription = null, E_DefaultValueType vrpType = E_DefaultValueType.Global)
        {
            // Declares a parameter whose value may stay null without failing validation.
            InitParam(vrpParamName, null, vrpType, vrpDescription, true);
        }

        private void UpdateDefault(Entity.ClE_Parameter vrpDefaultParameter, String vrpDefaultValue, String vrpDescription)
        {
            if (vrpDefaultParameter.TypeEnum != E_DefaultValueType.Global)
            {
                vrpDefaultParameter.DefaultValue = vrpDefaultValue;
            }
            vrpDefaultParameter.Description = vrpDescription;
        }

        private Entity.ClE_Parameter CreateDefault(String vrpParamName, String vrpDefaultValue, E_DefaultValueType vrpType, String vrpDescription, Boolean vrpAllowNullParam)
        {
            return new Entity.ClE_Parameter()
            {
                DefaultValue = vrpDefaultValue,
                Description = vrpDescription,
                Name = vrpParamName,
                ProgramId = vrcProgramId,
                TypeEnum = vrpType,
                AllowNullValue = vrpAllowNullParam
            };
        }

        private ClE_ParameterValue CreateDefaultValue(Entity.ClE_Parameter vrpDefaultParameter)
        {
            // Workstation starts as an empty string, and UserId is assigned only for the User and
            // UserWorkstation scopes.
            ClE_ParameterValue _value = new ClE_ParameterValue();
            _value.Value = vrpDefaultParameter.DefaultValue;
            _value.Workstation = String.Empty;

            switch (vrpDefaultParameter.TypeEnum)
            {
                case E_DefaultValueType.Global:
                    // Global parameters get no value row, which matches LoadParam.
                    return null;
                case E_DefaultValueType.User:
                    _value.UserId = Cl_ProgramProperties.vrsUserId;
                    break;
                case E_DefaultValueType.Workstation:
                    _value.Workstation = Environment.MachineName;
                    break;
                case E_DefaultValueType.UserWorkstation:
                    _value.UserId = Cl_ProgramProperties.vrsUserId;
                    _value.Workstation = Environment.MachineName;
                    break;
                default:
                    throw new ArgumentException("Nieprawidłowy typ");
            }

            return _value;
        }

        public void SaveParameters()
        {
            // Validation happens before anything is written. The exception lists each invalid name
            // on its own line.
            IEnumerable<String> _nonValidParams = GetNonValidParameters();

            if (_nonValidParams.Any())
            {
                throw new InvalidOperationException("Nie można zapisać nieprawidłowo wypełnionych parametrów." + Environment.NewLine + String.Join(Environment.NewLine, _nonValidParams.ToArray()));
            }

            Business.ClM_Parameter _modelParameter = new Business.ClM_Parameter();
            ClM_ParameterValue _modelParameterValue = new ClM_ParameterValue();

            // Nothing is committed unless every write succeeds and Complete is reached.
            using (TransactionScope _scope = new TransactionScope())
            {
                foreach (KeyValuePair<Entity.ClE_Parameter, ClE_ParameterValue> _pair in vrcParameters)
                {

                    // The definition is written first. The value row then takes whatever Id the
                    // definition holds at that point.
                    _modelParameter.UpdateParameter(_pair.Key);

                    // A Global pair has no value row, so only its definition is written.
                    if (_pair.Value != null)
                    {
                        _pair.Value.ParameterId = _pair.Key.Id;
                        _modelParameterValue.UpdateParameter(_pair.Value);
                    }
                }

                _scope.Complete();
            }
        }

        /// <summary>
        /// Only Global and User parameters are checked; the workstation scopes always pass.
        /// </summary>
        public virtual Boolean AreParametersValid()
        {
            if (vrcParameters == null)
            {
                ReloadParameters();
            }

            // Like GetNonValidParameters, an allow-null parameter left empty is valid.
            if (vrcParameters.Any(p => p.Key.TypeEnum == E_DefaultValueType.Global && p.Key.DefaultValue == null && !p.Key.AllowNullValue))
            {
                return false;
            }

            if (vrcParameters.Any(p => p.Key.TypeEnum == E_DefaultValueType.User && p.Value.Value == null && !p.Key.AllowNullValue))
            {
                return false;
            }

            return true;
        }

        private IEnumerable<String> GetNonValidParameters()
        {
            if (vrcParameters == null)
            {
                ReloadParameters();
            }

            // Union removes duplicate names.
            return vrcParameters.Where(p => p.Key.TypeEnum == E_DefaultValueType.Global && p.Key.DefaultValue == null && !p.Key.AllowNullValue).Select(p => p.Key.Name).Union(
                   vrcParameters.Where(p => p.Key.TypeEnum == E_DefaultValueType.User && p.Value.Value == null && !p.Key.AllowNullValue).Select(p => p.Key.Name)
            );
        }

        /// <summary>
        /// Global parameters read and write the definition's DefaultValue, and other types use
        /// their value row. An unknown name throws. Changes last only in memory until
        /// SaveParameters is called.
        /// </summary>
        public virtual Object this[String vrpParameterName]
        {
            get
            {
                KeyValuePair<Entity.ClE_Parameter, ClE_ParameterValue> _pair = FindParameter(vrpParameterName);

                if (_pair.Key.TypeEnum == E_DefaultValueType.Global)
                {
                    return _pair.Key.DefaultValue;
                }

                return _pair.Value.Value;
            }
            set
            {
                KeyValuePair<Entity.ClE_Parameter, ClE_ParameterValue> _pair = FindParameter(vrpParameterName);

                if (_pair.Key.TypeEnum == E_DefaultValueType.Global)
                {
                    // Values are stored as text, as InitParam stores defaults; null stays null.
                    _pair.Key.DefaultValue = value == null ? null : value.ToString();
                    return;
                }

                // Setting 42 stores "42".
                _pair.Value.Value = value == null ? null : value.ToString();
            }
        }

        private KeyValuePair<Entity.ClE_Parameter, ClE_ParameterValue> FindParameter(String vrpParameterName)
        {
            // An indexer call before any load triggers the load, which includes Init.
            if (vrcParameters == null)
            {
                ReloadParameters();
            }

            // Matches by name alone; InitParam keeps each name under one type only.
            KeyValuePair<Entity.ClE_Parameter, ClE_ParameterValue> _pair = vrcParameters.SingleOrDefault(p => p.Key.Name == vrpParameterName);

            if (_pair.Key == null)
            {
                throw new ArgumentException("Podana nazwa parametru nie istnieje. Stwórz go poprzez metodę InitParam.");
            }
            return _pair;
        }
    }
}
