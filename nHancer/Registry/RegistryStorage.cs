/*
 * Reads and writes driver settings as values under one HKEY_LOCAL_MACHINE key. Reads go straight
 * through a static key opened read-only, while writes and deletes go through a remoting service
 * object. Per-application values share that key and are named "_" + executable + ":" + setting
 * name; global values carry no prefix. A RegistryMonitor on the key raises the global-change
 * event. A flag and a one-shot 500 ms timer make the handler ignore changes while this class
 * writes and shortly afterwards, so its own writes do not start a refresh loop.
 */
using System;
using Microsoft.Win32;
using System.Diagnostics;
using nHancer.AppData;
using nHancer.NVAPI;
using System.Windows.Forms;
using System.Threading;
using nHancerServiceRemoting;

namespace nHancer.Registry
{
	public class RegistryStorage
	{
        private const string SubKeyDrivers  = "InstalledDisplayDrivers";
        private const string SubKeyDevices  = "Software\\NVIDIA Corporation\\Global\\NVTweak\\Devices";
        private const string SubKeyNVAPI    = "Software\\NVIDIA Corporation\\NVAPI";
        private const string SubKeyNVAPISvc = "System\\CurrentControlSet\\Services\\nvlddmkm\\NVAPI";
        private const string SubKeyNVAPISvc2= "System\\CurrentControlSet\\Services\\nv\\NVAPI";

        /// <summary>
        /// Static, so it is shared by all instances. It stays null until a constructor finds the
        /// key, and several public members return early while it is null.
        /// </summary>
        private static RegistryKey   baseKey = null;
        private RegistryMonitor      globalSettingsWatcher = null;
        private System.Threading.Timer regReenableTimer = null;
        /// <summary>
        /// True while writes are in progress or a handled change is still settling. It makes the
        /// change handler return at once, and only regReenableCallback clears it.
        /// </summary>
        private bool                 registryChangedHandlerDeactivate = false;

        // This is a .NET Remoting object to the service (SYSTEM).
        // Only service can write under HKEY_LOCAL_MACHINE/SYSTEM
        private static RegistrySvc   registryService = null;

		/// <summary>
		/// An empty array returns before anything is opened or created. Otherwise each path loses a
		/// fixed 17-character prefix and then any leading backslash, leaving a path relative to
		/// HKEY_LOCAL_MACHINE. Only the first path is opened and watched, but the service receives
		/// all of them.
		/// </summary>
		public RegistryStorage(string[] regPathes)
		{     
            // We expect only one reg key in the array!
            // We can not check for the existence of other reg keys but they can
            // not exist in the current version anyway!
            if (regPathes.GetLength(0) == 0)
                return;

            // We need to mode the backslash after Machine
            string[] pathes = new string[regPathes.GetLength(0)];

            for (int i = 0; i < regPathes.GetLength(0); i++)
                pathes[i] = regPathes[i].Substring(17);

            string opPath = pathes[0];
            if (opPath.StartsWith("\\"))
                    opPath = opPath.Substring(1);

            // OpenSubKey without the writable flag gives a read-only key, so every write has to go
            // through registryService.
            baseKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(opPath);

            // Is the key present?
            // There should not be a problem because the driver will generate
            // this key even if the user deletes it!

            if (baseKey == null)
            {
                string errMessage = String.Format(Texts.RegPathNotFound, opPath, "Path not found!");

                throw new RegistryException(errMessage);
            }
            else
            {
                // Created only after the key is found, so a missing key throws before any service,
                // watcher or timer exists.
                registryService = new RegistrySvc();
                registryService.Initialize(pathes);

                globalSettingsWatcher = new RegistryMonitor(RegistryHive.LocalMachine, opPath);            
                globalSettingsWatcher.RegChanged += new EventHandler(globalSettingsWatcher_RegistryChanged);

                // The timer starts disabled. Each Change(500, Infinite) call arms it to fire once
                // after 500 ms.
                TimerCallback regReenableTimerCallBack = new TimerCallback(regReenableCallback);
                // Now it is disabled
                regReenableTimer = new System.Threading.Timer(regReenableTimerCallBack, null, Timeout.Infinite, Timeout.Infinite);
            }
		}

        /// <summary>
        /// Nulling the watcher and timer makes any late RegChanged call return at the handler's
        /// null check.
        /// </summary>
        public void Dispose()
        {
            if (regReenableTimer != null)
            {
                regReenableTimer.Dispose();
                regReenableTimer = null;
            }

            if (globalSettingsWatcher != null)
            {
                globalSettingsWatcher.Stop();
                globalSettingsWatcher = null;
            }
        }

        /// <summary>
        /// Deletes every value whose name begins with "_", which removes all per-application values
        /// and leaves global ones. Exceptions are only traced, and the watcher is re-armed in every
        /// case.
        /// </summary>
        public void DeleteAllProfiles()
        {
            TemporaryDeactivateWatcher();

            try
            {
                string[] valueNames = baseKey.GetValueNames();

                foreach (string name in valueNames)
                {
                    if (name.StartsWith("_"))
                        registryService.DeleteValue(name, false);
                }
            }
            catch (Exception exeption)
            {
                nHancerMain.Trace("deleteApplicationValues Exception: " + exeption.ToString());
            }         

            TemporaryActivateWatcher();
        }

        /// <summary>
        /// Matching ignores case but deletes by the stored name. For example, appName "Game.exe"
        /// gives prefix "_game.exe:", which matches "_GAME.EXE:Ogl_MaxFramesAllowed". The colon
        /// keeps "_game:" from matching "_game.exe:" values.
        /// </summary>
        private void deleteApplicationValues(string appName)
        {

            TemporaryDeactivateWatcher();

            string prefix = "_" + appName + ":";
            prefix = prefix.ToLower();

            try
            {
                string[] valueNames = baseKey.GetValueNames();

                foreach (string name in valueNames)
                {
                    string varName = name.ToLower();
                    if (varName.StartsWith(prefix))
                        registryService.DeleteValue(name, false);
                }
            }
            catch (Exception exeption)
            {
                nHancerMain.Trace("deleteApplicationValues Exception: " + exeption.ToString());
            }

            TemporaryActivateWatcher();
        }

        /// <summary>
        /// Gathers the value names of each Devices\&lt;device&gt;\Color\Schemes key under
        /// HKEY_CURRENT_USER, in device order and without removing duplicates. It returns an empty
        /// array when there is no first display. Any exception returns whatever was collected up to
        /// that point.
        /// </summary>
        public string[] ColorSchemes
        {
            get 
            {
                System.Collections.ArrayList schemesArray = new System.Collections.ArrayList();

                try
                {
                    if (nHancerMain.GetInstance().FirstDisplay != null)
                    {
                        DisplayDriverInfo  displayDriverInfo = new DisplayDriverInfo();
                        DisplayDevice      displayDev = displayDriverInfo[nHancerMain.GetInstance().FirstDisplay.DisplayName];
                        string             deviceKey = displayDev.DeviceKey;

                        RegistryKey devicesKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(SubKeyDevices);
                        if (devicesKey != null)
                        {
                            string[] devices = devicesKey.GetSubKeyNames();
                            for (int numDev = 0; numDev < devices.GetLength(0); numDev++)
                            {
                                // Gives null when a device has no Schemes key. GetValueNames then
                                // throws, the catch swallows it, and that device is skipped.
                                RegistryKey schemesKey = devicesKey.OpenSubKey(devices[numDev]+"\\Color\\Schemes");
                                try
                                {
                                    string[] schemes = schemesKey.GetValueNames();
                                    for (int numScheme = 0; numScheme < schemes.GetLength(0); numScheme++)
                                    {
                                        schemesArray.Add(schemes[numScheme]);
                                    }                                       
                                }
                                catch(Exception)
                                {
                                }
                                finally
                                {
                                    if (schemesKey != null)
                                    {
                                        schemesKey.Close();
                                        schemesKey = null;
                                    }
                                }
                            }
                            devicesKey.Close();
                        }
                    }
                }
                catch (Exception)
                {
                }

                return schemesArray.ToArray(typeof(string)) as string[];
            }
        }

        /// <summary>
        /// For each executable, its old values are deleted before saveSettings writes the new ones.
        /// With forceAllSettings false, only overridden or prevented settings are written. A name
        /// without ".exe" is stored twice: "game" produces both "_game:" and "_game.exe:" values.
        /// The first exception stops the remaining executables and is shown in a message box.
        /// </summary>
        public void SaveApplicationSettings(AppDefinition appData, bool saveUnchanged)
        {
            if (appData.Changed || saveUnchanged)
            {   
                try
                {
                    foreach (AppDefinition.ExecDefinition execDef in appData.Executables)
                    {
                        if (execDef.Executable != null)
                        {
                            // first delete existing values everytime
                            deleteApplicationValues(execDef.Executable);

                            if (appData.Settings != null)
                                saveSettings(appData.Settings, "_" + execDef.Executable + ":", false, true);
                            
                            // Also handle the name with .exe appended for executables not ending with .exe
                            string executable = execDef.Executable.ToUpper();
                            // Compares an uppercase copy, so "game.Exe" counts as ending in .exe
                            // and is not duplicated.
                            if (!executable.EndsWith(".EXE"))
                            {
                                string fulName = execDef.Executable + ".exe";
                                deleteApplicationValues(fulName);

                                if (appData.Settings != null)
                                    saveSettings(appData.Settings, "_" + fulName + ":", false, true);
                            }
                        }
                        
                    }
                }
                catch (Exception exeption)
                {
                    string message = String.Format(Texts.WritingAppRegistryError + Texts.GenericExceptionAdvice, exeption.Message);
                    MessageBox.Show(message, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        public void LoadBaseSettings(Settings settings)
        {
            if (baseKey == null)
                return;

            try
            {
                // An empty prefix reads the global values, not the "_"-prefixed per-application
                // ones.
                loadSettings(settings, "");
            }
            catch(Exception e)
            {
                string message = String.Format(Texts.ReadingGlobalRegistryError + Texts.GenericExceptionAdvice, e.Message);
                MessageBox.Show(message, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }            
        }

        public void SaveBaseSettings(Settings settings, bool saveUnchanged)
        {
            if (baseKey == null)
                return;

            try
            {
                // forceAllSettings true writes every setting, not only overridden ones, subject to
                // saveUnchanged.
                saveSettings(settings, "", true, saveUnchanged);
            }
            catch(Exception e)
            {
                string message = String.Format(Texts.WritingGlobalRegistryError + Texts.GenericExceptionAdvice, e.Message);
                MessageBox.Show(message, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void ActivateRegistryWatcher()
        {
            if (baseKey == null)
                return;  

            globalSettingsWatcher.Start();
        }

        public void DeactivateRegistryWatcher()
        {
            if (baseKey == null)
                return;

            globalSettingsWatcher.Stop();
        }

        /* deactivateWatcher is implemented to set a flag that prevents recursive registry unit refresh! */
        private void TemporaryDeactivateWatcher()
        {
            if (baseKey == null)
                return;

            // Deactivate and activate calls can nest, as in SaveApplicationSettings around
            // saveSettings. The last activate arms the timer, and only that timer clears the flag.
            registryChangedHandlerDeactivate = true;
            // a reenable still pending from an earlier change must not clear the flag while we write
            regReenableTimer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        /* deactivateWatcher is implemented to set a flag that prevents recursive registry unit refresh! */
        private void TemporaryActivateWatcher()
        {
            if (baseKey == null)
                return;

            // Enable after half a second
            // (Reenable the change handler)
            regReenableTimer.Change(500, Timeout.Infinite);
        }

        #region Reading helper methods

        /// <summary>
        /// Gives false when the value is missing or an IOException occurs, without any message. Any
        /// other failure, such as an InvalidCastException for a non-binary value, is shown in a
        /// message box before false is returned.
        /// </summary>
        private static bool getRegValue(string KeyName, out byte[] val)
        {
            try
            {
                val = (byte[]) baseKey.GetValue(KeyName);
                return val != null;
            }
            catch (System.IO.IOException)
            {
                val = null;
                return false;
            }
            catch (Exception e)
            {
                string message = String.Format(Texts.ReadingRegistryKey + Texts.GenericExceptionAdvice, e.Message, baseKey.Name, KeyName);
                MessageBox.Show(message, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                val = null;
                return false;
            }
        }

        /// <summary>
        /// Each read name is prefixed for the lookup, but the unprefixed name is passed to
        /// SetRegValue. Missing values leave the setting unchanged.
        /// </summary>
        private void loadSettings(Settings settings, string Prefix)
        {
            byte[] val;           

            for (int i = 0; i < settings.Length; i++)
            {
                Setting setting = settings[i];
                string[] regKeys = setting.ReadRegKeys;

                foreach (string regKey in regKeys)
                {
                    if (getRegValue(Prefix + regKey, out val))
                        setting.SetRegValue(regKey, val);
                }
            }
        }

        #endregion

        #region Writing helper methods

        /// <summary>
        /// A setting is written when forceAllSettings is true or it is overridden or prevented, and
        /// also saveUnchanged is true or it has changed. For example, a global save with
        /// saveUnchanged false writes only changed settings. A prefixed save skips settings without
        /// auto-profile support and never runs the Pre/Post actions.
        /// </summary>
        private void saveSettings(Settings settings, string Prefix, bool forceAllSettings, bool saveUnchanged)
        {
            TemporaryDeactivateWatcher();

            bool vistaSystem = nHancerMain.GetInstance().VistaFound;

            for (int i = 0; i < settings.Length; i++)
            {
                Setting setting = settings[i];
                if (forceAllSettings || setting.Overridden || setting.IsPrevented)
                {
                    if (saveUnchanged || setting.Changed)
                    {
                        if (Prefix.Length > 0 && !setting.SupportsAutoProfile)
                            continue;

                        string[]  settingKeys   = setting.RegKeys;
                        byte[][] settingValues = setting.RegValues;

                        bool regSetActionOk = true;
                        // PreRegSetAction runs only for global saves. If it returns false, none of
                        // this setting's keys are written.
                        if (Prefix.Length == 0)
                        {
                            // This action is necessary in complex settings such as g_list & g_lod to make sure
                            // that we were able to detect the NVIDIA internal settings format and thus update
                            // it in an authorized way to our needs;
                            // Some of the complex settings require special XML settings format that need
                            // to be generated this way.
                            regSetActionOk = setting.PreRegSetAction();
                        }

                        if (regSetActionOk)
                        {
                            // RegKeys and RegValues are paired by index, so key j is written with
                            // value j.
                            for (int j = 0; j < settingKeys.GetLength(0); j++)
                            {
                                // Empty key names are skipped. The OS filter below then writes
                                // keys whose OSTypes entry is missing, null or empty on both
                                // systems. An entry of "Vista" is written only when VistaFound is
                                // true and "XP" only when it is false, and any other non-empty
                                // entry is skipped on both systems.
                                if (settingKeys[j] == null || settingKeys[j].Length == 0)
                                    continue;

                                // Write the key only if distinct OSTypes are set to null by default or correspond
                                // to the despective OS version that we run in. If the OSTypes array is smaller than
                                // the keys array, written data is responsible by default if OSTypes length is 0.
                                if (setting.OSTypes.Length > j && setting.OSTypes[j] != null && setting.OSTypes[j].Length > 0
                                 && !(setting.OSTypes[j] == "Vista" && vistaSystem || setting.OSTypes[j] == "XP" && !vistaSystem))
                                        continue;

                                try
                                {
                                    // When a setting is not to be written, a global save deletes
                                    // the value. A per-application save leaves it alone, because
                                    // SaveApplicationSettings has already deleted that
                                    // application's values.
                                    if (setting.IsToBeWrittenToRegistry)
                                        registryService.SetValue(Prefix + settingKeys[j], settingValues[j]);
                                    else
                                        // Only for global nvidia settings do we delete unnecessary keys!
                                        if (Prefix.Length == 0)
                                            registryService.DeleteValue(Prefix + settingKeys[j], false);
                                }
                                catch (Exception exeption)
                                {
                                    // A failure on one key is reported, and the loop moves on to
                                    // the next key.
                                    string message = String.Format(Texts.WritingRegistryKey + Texts.GenericExceptionAdvice , exeption.Message, baseKey.Name, Prefix + settingKeys[j]);
                                    MessageBox.Show(message, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                        // Runs for every global save that passes the filters, even when
                        // PreRegSetAction returned false.
                        if (Prefix.Length == 0)
                        {
                            // This action is necessary in complex settings to add some extra information
                            // into the XML profile;
                            setting.PostRegSetAction();
                        }
                    }
                }
            }            

            TemporaryActivateWatcher();
        }

        #endregion

        /// <summary>
        /// Changes are dropped, not queued, while the flag is set. Otherwise the flag is set, the
        /// thread raising the event sleeps 500 ms, and then the global event is sent. The timer
        /// clears the flag 500 ms later, so further changes within roughly a second of a handled
        /// one are ignored.
        /// </summary>
        private void globalSettingsWatcher_RegistryChanged(object sender, EventArgs e)
        {
            if (globalSettingsWatcher == null || regReenableTimer == null)
                return;

            nHancerMain.Trace("Registry Change!!!");

            if (registryChangedHandlerDeactivate)
                return;
            else registryChangedHandlerDeactivate = true;

            nHancerMain.Trace("Registry Change handled!!!");
            
            Thread.Sleep(500);
            nHancerMain.GetInstance().SendGlobalSettingRegChangedEvent();

            regReenableTimer.Change(500, Timeout.Infinite);
        }

        /// <summary>
        /// Runs on a thread-pool thread once the one-shot timer fires. It is the only code that
        /// clears registryChangedHandlerDeactivate.
        /// </summary>
        public void regReenableCallback(object stateInfo)
        {
            nHancerMain.Trace("Timer reenabled!!!");
            registryChangedHandlerDeactivate = false; 
        }
	}
}
