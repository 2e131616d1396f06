/*
 * Keeps per-user preferences in the registry and runs a single conversion of a bank statement
 * file. The Settings constructor loads stored values from the current user's key. When that key is
 * missing it builds defaults in setDefaults instead. getInfos then fills read-only facts about
 * this executable and about the finance application found under HKLM, and the configuration file
 * is checked and rebuilt when it is absent or invalid. Batch.TrtBatch takes a Settings instance
 * and a file, detects the input format, reads it, normalizes it with the loaded CONFIG and writes
 * the chosen output. Afterwards it can pass the output to the importer, open it in a browser and
 * append it to the archive database.
 */
using System;
using System.Windows.Forms;
using ZalveVex.Ofx;
using ZalveVex.OfxConfig;

using System.Reflection;
using System.IO;
using System.Diagnostics;
using System.Data;
using Microsoft.Win32;
using System.Globalization;

namespace MnyBank
{
    /// <summary>
    /// User preferences stored under HKCU\Software\Norvovex Talvotro\MnyBank. Flags are kept as the
    /// strings "O" or "N". Details of the installed finance application are read from HKLM.
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// Name of the program subkey under the vendor key in HKCU; both SaveSettings and Clear use
        /// it.
        /// </summary>
        private string pgmKey = "MnyBank";
        private string language;
        private int mainFormX;
        private int mainFormY;
        private int mainFormWidth;
        private int mainFormHeight;
        /// <summary>
        /// Holds a FormWindowState member name such as "Normal" or "Maximized", as written by
        /// SaveSettings(Form).
        /// </summary>
        private string windowsState;
        private string openDir;
        private string saveDir;
        /// <summary>
        /// Empty string when no supported version is found; ends with a backslash only for versions
        /// 8.0 to 12.0.
        /// </summary>
        private string mnyExePath;
        /// <summary>
        /// Assigned only as a side effect of getMnyExePath, so it stays null when no install
        /// directory is found.
        /// </summary>
        private string mnyImport;
        /// <summary>
        /// Taken from the TEMP environment variable in getInfos, which gives null if the variable
        /// is not defined.
        /// </summary>
        private string mnyOutFile;
        private string mnyVersion;
        /// <summary>
        /// Always ends with a backslash after getInfos, so file names such as "Config.xml" are
        /// appended without a separator.
        /// </summary>
        private string exePathDir;
        private string exePath;
        private string productVersion;
        private bool runIE;
        private bool runMny;
        /// <summary>
        /// These four flags are never read from or written to the registry here; each construction
        /// leaves the three extension flags false.
        /// </summary>
        private bool iniChk;
        private bool setQif;
        private bool setOfc;
        private bool setOfx;
        /// <summary>
        /// Path to the archive database; an empty string makes TrtBatch skip archiving.
        /// </summary>
        private string archive;
        private string config;
        /// <summary>
        /// Set to true only when setDefaults ran because no stored key was found.
        /// </summary>
        private bool isDefault;

        #region Propriétés
        public string Language
        {
            get { return this.language; }
            set { this.language = value; }
        }

        /// <summary>
        /// Position X fenêtre générale
        /// </summary>
        public int MainFormX
        {
            get { return this.mainFormX; }
            set { this.mainFormX = value; }
        }

        /// <summary>
        /// Position Y fenêtre générale
        /// </summary>
        public int MainFormY
        {
            get { return this.mainFormY; }
            set { this.mainFormY = value; }
        }

        /// <summary>
        /// Largeur fenêtre générale
        /// </summary>
        public int MainFormWidth
        {
            get { return this.mainFormWidth; }
            set { this.mainFormWidth = value; }
        }

        /// <summary>
        /// Hauteur fenêtre générale
        /// </summary>
        public int MainFormHeight
        {
            get { return this.mainFormHeight; }
            set { this.mainFormHeight = value; }
        }

        /// <summary>
        /// Etat fenètre
        /// </summary>
        public string WindowsState
        {
            get { return this.windowsState; }
            set { this.windowsState = value; }
        }

        /// <summary>
        /// Répertoire d'entrée des fichiers
        /// </summary>
        public string OpenDir
        {
            get { return this.openDir; }
            set { this.openDir = value; }
        }

        /// <summary>
        /// Répertoire de sortie des fichiers
        /// </summary>
        public string SaveDir
        {
            get { return this.saveDir; }
            set { this.saveDir = value; }
        }

        /// <summary>
        /// répertoire d'installation de Money (repris de la base de registre)
        /// </summary>
        public string MnyExePath
        {
            get { return this.mnyExePath; }
        }

        /// <summary>
        /// fichier d'import Money (repris de la base de registre)
        /// </summary>
        public string MnyImport
        {
            get { return this.mnyImport; }
        }

        /// <summary>
        /// Répertoire temporaire (variable TEMP)
        /// </summary>
        public string MnyOutFile
        {
            get { return this.mnyOutFile; }
            set { this.mnyOutFile = value; }
        }

        /// <summary>
        /// Version de Money installée (repris de la base de registre)
        /// </summary>
        public string MnyVersion
        {
            get { return this.mnyVersion; }
        }

        /// <summary>
        /// répertoire d'installation du programme MnyBank
        /// </summary>
        public string ExePathDir
        {
            get { return this.exePathDir; }
        }

        /// <summary>
        /// Fichier complet MnyBank
        /// </summary>
        public string ExePath
        {
            get { return this.exePath; }
        }

        /// <summary>
        /// Nom du programme et version
        /// </summary>
        public string ProductVersion
        {
            get { return this.productVersion; }
        }

        /// <summary>
        /// Booleen indiquant le lancement automatique de Internet Explorer pour visualiser le résultat
        /// </summary>
        public bool RunIE
        {
            get { return this.runIE; }
            set { this.runIE = value; }
        }

        /// <summary>
        /// Booleen indiquant l'envoi automatique vers Money
        /// </summary>
        public bool RunMny
        {
            get { return this.runMny; }
            set { this.runMny = value; }
        }

        /// <summary>
        /// Booleen, réservé mais non utilisé
        /// </summary>
        public bool IniChk
        {
            get { return this.iniChk; }
            set { this.iniChk = value; }
        }

        /// <summary>
        /// indique l'association à l'extension .qif
        /// </summary>
        public bool SetQif
        {
            get { return this.setQif; }
            set { this.setQif = value; }
        }

        /// <summary>
        /// indique l'association à l'extension .ofc
        /// </summary>
        public bool SetOfc
        {
            get { return this.setOfc; }
            set { this.setOfc = value; }
        }

        /// <summary>
        /// indique l'association à l'extension .ofx
        /// </summary>
        public bool SetOfx
        {
            get { return this.setOfx; }
            set { this.setOfx = value; }
        }

        /// <summary>
        /// fichier mdb destiné à l'archivage des données
        /// </summary>
        public string Archive
        {
            get { return this.archive; }
            set { this.archive = value; }
        }

        /// <summary>
        /// fichier XML de configuration pour la fusion des comptes
        /// </summary>
        public string Config
        {
            get { return this.config; }
            set { this.config = value; }
        }

        /// <summary>
        /// retourne vrai si c'est une installation par défaut
        /// </summary>
        public bool IsDefault
        {
            get { return this.isDefault; }
        }
        #endregion
        /// <summary>
        /// constructeur
        /// </summary>
        public Settings()
        {
            // Holds each "O"/"N" flag string in turn before it is converted to a bool.
            String strValue = "";

            this.isDefault = false;
            this.setQif = false;
            this.setOfc = false;
            this.setOfx = false;

            // Two-letter UI culture code, for example "fr" or "en"; it also serves as the default
            // when the stored Language value is read.
            this.language = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

            // Opens HKCU\Software and the vendor key read-only. If either the vendor or the
            // program key is missing, nothing was ever saved, so defaults are built and the rest
            // of the constructor, including the config check, is skipped.
            RegistryKey basekey1 = Registry.CurrentUser;
            RegistryKey basekey2 = basekey1.OpenSubKey("Software");
            RegistryKey basekey3 = basekey2.OpenSubKey("Norvovex Talvotro");

            if (basekey3 == null)
            {
                setDefaults();
                return;
            }

            RegistryKey programKey = basekey3.OpenSubKey(this.pgmKey);
            if (programKey == null)
            {
                setDefaults();
                return;
            }

            // The casts expect the stored values as integers, which is how SaveSettings writes
            // them; absent values give 0.
            this.mainFormX = (int)programKey.GetValue("X", 0);
            this.mainFormY = (int)programKey.GetValue("Y", 0);

            this.openDir = (string)programKey.GetValue("OpenDir", "");
            this.saveDir = (string)programKey.GetValue("SaveDir", "");

            this.language = (string)programKey.GetValue("Language", language);
            // A stored empty Language falls back to the UI culture again.
            if (this.language.Equals("")) { this.language = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName; }
            // 392 by 300 matches the size that setDefaults uses.
            this.mainFormWidth = (int)programKey.GetValue("Width", 392);
            this.mainFormHeight = (int)programKey.GetValue("Height", 300);
            this.windowsState = (string)programKey.GetValue("WindowState", "Normal");

            // Only the exact string "O" gives true, so "N", "o" or a missing value all give false.
            strValue = (string)programKey.GetValue("RunIE", "N");
            if (strValue.Equals("O")) { this.runIE = true; } else { this.runIE = false; };

            strValue = (string)programKey.GetValue("RunMny", "N");
            if (strValue.Equals("O")) { this.runMny = true; } else { this.runMny = false; };

            strValue = (string)programKey.GetValue("IniChk", "N");
            if (strValue.Equals("O")) { this.iniChk = true; } else { this.iniChk = false; };

            this.archive = (string)programKey.GetValue("Archive", "");
            this.config = (string)programKey.GetValue("Config", "");

            programKey.Close();
            basekey3.Close();
            basekey2.Close();
            basekey1.Close();

            // getInfos must run before restoreConfigFile, which reads exePathDir.
            getInfos();
            // Every language other than "fr" becomes "uk": a stored "en" or "de" ends as "uk".
            if (!this.language.Equals("fr")) { this.language = "uk"; }

            // The stored path is kept only if the file exists and validates against the embedded
            // ConfigXsd schema. An empty Config fails File.Exists and therefore also triggers the
            // rebuild.
            if (File.Exists(this.config))
            {
                if (!Setup.Tools.Setup.IsValidXml(this.config, "Custom", "ConfigXsd"))
                {
                    restoreConfigFile();
                }
            }
            else
            {
                restoreConfigFile();
            }
        }

        /// <summary>
        /// Rebuilds Config.xml in the MnyBank folder under My Documents and persists the result. A
        /// valid Config.xml next to the executable is copied; otherwise the embedded MiniConf
        /// resource is written. Config.xsl and ofc.css are extracted only when they are missing.
        /// OpenDir is overwritten with that folder while SaveDir is left as it was, and
        /// SaveSettings then stores both the new OpenDir and Config.
        /// </summary>
        private void restoreConfigFile()
        { 
            this.openDir = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            // The trailing backslash lets "MnyBank" join as a subfolder: "D:\Docs" becomes
            // "D:\Docs\MnyBank".
            if (!this.openDir.EndsWith(@"\")) { this.openDir += @"\"; }
            if (!Directory.Exists(this.openDir + @"MnyBank")) { Directory.CreateDirectory(this.openDir + @"MnyBank"); }
            // MnyBank is appended only when the folder exists. The resulting openDir has no
            // trailing backslash, so the file names below start with one, as in
            // "D:\Docs\MnyBank\Config.xml".
            if (Directory.Exists(this.openDir + @"MnyBank")) { this.openDir += @"MnyBank"; }

            if (File.Exists(this.exePathDir + "Config.xml") && Setup.Tools.Setup.IsValidXml(this.exePathDir + "Config.xml", "Custom", "ConfigXsd"))
            {
                // The existing copy is deleted first because File.Copy without the overwrite flag
                // throws when the target exists.
                if (File.Exists(this.openDir + @"\Config.xml")) { File.Delete(this.openDir + @"\Config.xml"); }
                File.Copy(this.exePathDir + "Config.xml", this.openDir + @"\Config.xml");
                if (!(File.Exists(this.openDir + @"\Config.xsl"))) { Setup.Tools.Setup.Res2File("Custom", "ConfigXsl", this.openDir + @"\Config.xsl"); }
                if (!(File.Exists(this.openDir + @"\ofc.css"))) { Setup.Tools.Setup.Res2File("Custom", "ofccss", this.openDir + @"\ofc.css"); }

                // Config is set only if the file really ended up on disk; otherwise it is "",
                // which TrtBatch treats as having no configuration.
                if (File.Exists(this.openDir + @"\Config.xml"))
                {
                    this.config = this.openDir + @"\Config.xml";
                }
                else
                {
                    this.config = "";
                }
            }
            else
            {
                // With no valid copy beside the executable, any Config.xml in the folder is
                // replaced by the minimal embedded one.
                if (File.Exists(this.openDir + @"\Config.xml")) { File.Delete(this.openDir + @"\Config.xml"); }
                Setup.Tools.Setup.Res2File("Custom", "MiniConf", this.openDir + @"\Config.xml");
                if (!(File.Exists(this.openDir + @"\Config.xsl"))) { Setup.Tools.Setup.Res2File("Custom", "ConfigXsl", this.openDir + @"\Config.xsl"); }
                if (!(File.Exists(this.openDir + @"\ofc.css"))) { Setup.Tools.Setup.Res2File("Custom", "ofccss", this.openDir + @"\ofc.css"); }

                if (File.Exists(this.openDir + @"\Config.xml"))
                {
                    this.config = this.openDir + @"\Config.xml";
                }
                else
                {
                    this.config = "";
                }      
            }
            // Persists at once, so the next start finds the rebuilt path and skips this step.
            SaveSettings();
        }

        /// <summary>
        /// Constructeur des réglages par défaut quand le programme n'est pas installé
        /// </summary>
        private void setDefaults()
        {
            // Unlike restoreConfigFile, nothing here calls SaveSettings, so the registry stays
            // untouched until the caller saves, although folders and files are created on disk.
            isDefault = true;
            mainFormX = 0;
            mainFormY = 0;
            mainFormWidth = 392;
            mainFormHeight = 300;
            windowsState = "Normal";

            this.openDir = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            if (!this.openDir.EndsWith(@"\")) { this.openDir += @"\"; }
            if (!Directory.Exists(this.openDir + @"MnyBank")) { Directory.CreateDirectory(this.openDir + @"MnyBank"); }
            if (Directory.Exists(this.openDir + @"MnyBank")) { this.openDir += @"MnyBank"; }       
            // SaveDir starts out as the same folder as OpenDir.
            this.saveDir = this.openDir;


            runIE = false;
            runMny = false;
            iniChk = false;

            // getInfos must come before the exePathDir lookups below.
            getInfos();

            archive = "";
            // An ofx.mdb already in the folder is kept. Otherwise the one beside the executable is
            // copied in. If neither exists, Archive stays "" and archiving is skipped.
            if (File.Exists(this.openDir + @"\ofx.mdb")) 
            {
                archive = this.openDir + @"\ofx.mdb";
            }
            else
            {
                if (File.Exists(this.exePathDir + @"ofx.mdb"))
                {
                    File.Copy(this.exePathDir + @"ofx.mdb", this.openDir + @"\ofx.mdb");
                }

                if (File.Exists(this.openDir + @"\ofx.mdb")) 
                { 
                    archive = this.openDir + @"\ofx.mdb";
                }
                else
                { 
                    archive = ""; 
                }
            }

            config = "";
            // An existing Config.xml in the folder is never replaced here; if it fails validation,
            // Config stays "" rather than being rebuilt.
            if (File.Exists(this.openDir + @"\Config.xml"))
            {
                if (Setup.Tools.Setup.IsValidXml(this.openDir + @"\Config.xml", "Custom", "ConfigXsd"))
                {
                    this.config = this.openDir + @"\Config.xml";
                }
            }
            else
            {
                // When no Config.xml exists yet, this follows the same copy-or-extract steps as
                // restoreConfigFile.
                if (File.Exists(this.exePathDir + "Config.xml") && Setup.Tools.Setup.IsValidXml(this.exePathDir + "Config.xml", "Custom", "ConfigXsd"))
                {
                    if (File.Exists(this.openDir + @"\Config.xml")) { File.Delete(this.openDir + @"\Config.xml"); }
                    File.Copy(this.exePathDir + "Config.xml", this.openDir + @"\Config.xml");
                    if (!(File.Exists(this.openDir + @"\Config.xsl"))) { Setup.Tools.Setup.Res2File("Custom", "ConfigXsl", this.openDir + @"\Config.xsl"); }
                    if (!(File.Exists(this.openDir + @"\ofc.css"))) { Setup.Tools.Setup.Res2File("Custom", "ofccss", this.openDir + @"\ofc.css"); }

                    if (File.Exists(this.openDir + @"\Config.xml"))
                    {
                        this.config = this.openDir + @"\Config.xml";
                    }
                    else
                    {
                        this.config = "";
                    }
                }
                else
                {
                    if (File.Exists(this.openDir + @"\Config.xml")) { File.Delete(this.openDir + @"\Config.xml"); }
                    Setup.Tools.Setup.Res2File("Custom", "MiniConf", this.openDir + @"\Config.xml");
                    if (!(File.Exists(this.openDir + @"\Config.xsl"))) { Setup.Tools.Setup.Res2File("Custom", "ConfigXsl", this.openDir + @"\Config.xsl"); }
                    if (!(File.Exists(this.openDir + @"\ofc.css"))) { Setup.Tools.Setup.Res2File("Custom", "ofccss", this.openDir + @"\ofc.css"); }

                    if (File.Exists(this.openDir + @"\Config.xml"))
                    { 
                        this.config = this.openDir + @"\Config.xml";
                    }
                    else
                    {
                        this.config = ""; 
                    }
                }
            }

            // The same "fr" or "uk" mapping that the constructor applies.
            if (!this.language.Equals("fr")) { this.language = "uk"; }
        }

        /// <summary>
        /// Fills the values that are never stored in the registry; both construction paths call it.
        /// getMnyExePath also sets mnyImport, and getMnyVersion is read once more at the end for
        /// MnyVersion.
        /// </summary>
        private void getInfos()
        { 
            this.mnyExePath = getMnyExePath();
            this.mnyOutFile = System.Environment.GetEnvironmentVariable("TEMP");

            // Full path of the executing assembly file; its directory becomes exePathDir.
            this.exePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            this.exePathDir = Path.GetDirectoryName(this.exePath);
            if (!this.exePathDir.EndsWith(@"\")) { this.exePathDir += @"\"; }

            // Product name and product version joined by a single space.
            this.productVersion = Setup.Tools.Setup.GetProductName() + " " + Setup.Tools.Setup.GetProductVersion();
            this.mnyVersion = getMnyVersion();
        }

        /// <summary>
        /// Checks the version subkeys from newest to oldest and returns the first one present, so
        /// with both 14.0 and 11.0 installed the result is "14.0". Only these six names are
        /// checked; any other case gives "".
        /// </summary>
        private string getMnyVersion()
        {
            RegistryKey basekey1 = Registry.LocalMachine;
            RegistryKey basekey2 = basekey1.OpenSubKey("Software");
            RegistryKey basekey3 = basekey2.OpenSubKey("Microsoft");

            if (basekey3 == null) { return ""; }

            RegistryKey basekey4 = basekey3.OpenSubKey("Money");

            if (basekey4 == null) { return ""; }

            RegistryKey versionKey;

            versionKey = basekey4.OpenSubKey("14.0");
            if (versionKey != null) { return "14.0"; }

            versionKey = basekey4.OpenSubKey("12.0");
            if (versionKey != null) { return "12.0"; }

            versionKey = basekey4.OpenSubKey("11.0");
            if (versionKey != null) { return "11.0"; }

            versionKey = basekey4.OpenSubKey("10.0");
            if (versionKey != null) { return "10.0"; }

            versionKey = basekey4.OpenSubKey("9.0");
            if (versionKey != null) { return "9.0"; }

            versionKey = basekey4.OpenSubKey("8.0");
            if (versionKey != null) { return "8.0"; }

            return "";
        }

        /// <summary>
        /// Reads the install directory for the version that getMnyVersion picks. As a side effect
        /// it builds the importer path in mnyImport. It returns "" whenever a key or value along
        /// the way is missing.
        /// </summary>
        private string getMnyExePath()
        {
            string mnyVersion = getMnyVersion();
            RegistryKey basekey1 = Registry.LocalMachine;
            RegistryKey basekey2 = basekey1.OpenSubKey("Software");
            RegistryKey basekey3 = basekey2.OpenSubKey("Microsoft");

            if (basekey3 == null) { return ""; }

            RegistryKey basekey4 = basekey3.OpenSubKey("Money");
            RegistryKey versionKey;
            if (basekey4 == null) { return ""; }

            string strDir = "";

            switch (mnyVersion)
            { 
                // Version 14.0 reads InstallDir from its Setup subkey and returns it unchanged.
                // The importer path adds its own separator, so "C:\App" gives
                // "C:\App\mnyimprt.exe".
                case "14.0":
                    versionKey = basekey4.OpenSubKey("14.0");
                    if (versionKey == null) { return ""; }
                    RegistryKey setupKey = versionKey.OpenSubKey("Setup");
                    if (setupKey == null) { return ""; }
                    strDir = (string)setupKey.GetValue("InstallDir");
                    if (strDir == null) { return ""; }
                    mnyImport = strDir + "\\mnyimprt.exe";
                    return strDir;
                case "12.0": 
                case "11.0": 
                case "10.0": 
                case "9.0": 
                case "8.0": 
                    // Older versions read MoneySystem from the version key itself and append a
                    // backslash when it is missing. "C:\App" becomes "C:\App\", with the importer
                    // at "C:\App\mnyimprt.exe".
                    versionKey = basekey4.OpenSubKey(mnyVersion);
                    if (versionKey == null) { return ""; }
                    strDir = (string)versionKey.GetValue("MoneySystem");
                    if (strDir == null) { return ""; }
                    if (!strDir.EndsWith("\\")) { strDir += "\\"; }
                    mnyImport = strDir + "mnyimprt.exe";
                    return strDir;
                // Reached when getMnyVersion returned "", which leaves mnyImport unset.
                default:
                    return "";
            }         
        }

        /// <summary>
        /// enregistrement des réglages
        /// </summary>
        public void SaveSettings()
        {
            // Opens Software for writing, then creates or opens the vendor and program keys.
            // Integer positions and sizes are stored as DWORD values and everything else as
            // strings. The three extension flags are not written.
            RegistryKey basekey1 = Registry.CurrentUser;
            RegistryKey basekey2 = basekey1.OpenSubKey("Software", true);
            RegistryKey basekey3 = basekey2.CreateSubKey("Norvovex Talvotro");
            RegistryKey programKey = basekey3.CreateSubKey(this.pgmKey);

            programKey.SetValue("Language", this.language);
            programKey.SetValue("Width", this.mainFormWidth);
            programKey.SetValue("Height", this.mainFormHeight);
            programKey.SetValue("X", this.mainFormX);
            programKey.SetValue("Y", this.mainFormY);
            programKey.SetValue("WindowState", this.windowsState);
            programKey.SetValue("OpenDir", this.openDir);
            programKey.SetValue("SaveDir", this.saveDir);
            programKey.SetValue("Archive", this.archive);
            programKey.SetValue("Config", this.config);

            // The flags are written as "O" or "N" to match the parsing in the constructor.
            if (this.runIE)
            {
                programKey.SetValue("RunIE", "O");
            }
            else
            {
                programKey.SetValue("RunIE", "N");
            }
            if (this.runMny)
            {
                programKey.SetValue("RunMny", "O");
            }
            else
            {
                programKey.SetValue("RunMny", "N");
            }
            if (this.iniChk)
            {
                programKey.SetValue("IniChk", "O");
            }
            else
            {
                programKey.SetValue("IniChk", "N");
            }

            programKey.Close();
        }

        /// <summary>
        /// Copies the form's desktop position, size and window state into the fields and then saves
        /// them all; a null form saves nothing.
        /// </summary>
        public void SaveSettings(System.Windows.Forms.Form form)
        {
            if (form == null) { return; }
            this.mainFormX = form.DesktopLocation.X;
            this.mainFormY = form.DesktopLocation.Y;
            // The stored height is 20 less than the form's Height: a 320-pixel form is stored as
            // 300.
            this.mainFormHeight = form.Height - 20;
            this.mainFormWidth = form.Width;
            // Stores the enum member name, for example "Maximized", so the constructor can read it
            // back as a string.
            this.windowsState = Enum.GetName(typeof(FormWindowState), form.WindowState);
            SaveSettings();

        }

        /// <summary>
        /// Deletes the program's key, if it was ever saved. This throws if the program key has
        /// subkeys.
        /// </summary>
        public void Clear()
        {
            // Removes only the program key. The vendor key stays even when it is empty, and the
            // values held in this instance are not reset.
            RegistryKey basekey1 = Registry.CurrentUser;
            RegistryKey basekey2 = basekey1.OpenSubKey("Software", true);
            RegistryKey basekey3 = basekey2.OpenSubKey("Norvovex Talvotro", true);
            if (basekey3 != null) { basekey3.DeleteSubKey(this.pgmKey, false); }
        }

        /// <summary>
        /// Registers a file type in HKEY_CLASSES_ROOT that opens with this executable; ext is given
        /// without its dot, and the calls need write access there. For "qif": ".qif" gets the
        /// default value "qif.Document" and the content type "text/qif". "qif.Document\DefaultIcon"
        /// points at this executable, and Shell\Open\Command runs it with -q and the file path.
        /// exePath comes from getInfos, which every construction path runs.
        /// </summary>
        public void AssignExt(string ext)
        {
            using (RegistryKey userTypesKey = Registry.ClassesRoot.CreateSubKey("." + ext))
            {
                userTypesKey.SetValue("", ext + ".Document");
                userTypesKey.SetValue("Content Type", "text/" + ext);
                userTypesKey.Close();
            }

            using (RegistryKey userTypesKey = Registry.ClassesRoot.CreateSubKey(ext + ".Document"))
            {
                using (RegistryKey subKey = userTypesKey.CreateSubKey("DefaultIcon"))
                {
                    // The ",0" suffix selects the first icon resource in the executable.
                    subKey.SetValue("", "\"" + this.exePath + "\",0");
                    subKey.Close();
                }

                using (RegistryKey subKey = userTypesKey.CreateSubKey("Shell"))
                {
                    using (RegistryKey subKey2 = subKey.CreateSubKey("Open"))
                    {
                        using (RegistryKey subKey3 = subKey2.CreateSubKey("Command"))
                        {
                            // %1 is quoted, so a path containing spaces arrives as one argument.
                            subKey3.SetValue("", "\"" + this.exePath + "\" -q \"%1\"");
                            subKey3.Close();
                        }
                        subKey2.Close();
                    }
                    subKey.Close();
                }
                userTypesKey.Close();
            }
        }


    }

    /// <summary>
    /// Static entry points for command-line use; they keep no state and read everything from the
    /// Settings passed in.
    /// </summary>
    public class Batch
    {
        /// <summary>
        /// Writes to a temporary file with an "xml" extension and shows the progress window.
        /// </summary>
        public static void TrtBatch(Settings pgmSettings, string filein)
        {
            string strOut = ZalveVex.Ofx.Tools.FileTempPath("xml");
            TrtBatch(pgmSettings, filein, strOut, false);
        }

        /// <summary>
        /// Shows the progress window and writes the "OFXV2" format.
        /// </summary>
        public static void TrtBatch(Settings pgmSettings, string filein, string fileout)
        {
            TrtBatch(pgmSettings, filein, fileout, false);
        }

        /// <summary>
        /// "OFXV2" is the default output format.
        /// </summary>
        public static void TrtBatch(Settings pgmSettings, string filein, string fileout, bool quiet)
        {
            TrtBatch(pgmSettings, filein, fileout, quiet, "OFXV2");
        }

        /// <summary>
        /// Detects, reads, optionally normalizes and writes, then runs three optional follow-ups in
        /// order: import, browser and archive. quiet hides the progress window and also suppresses
        /// the browser step, but not the import or the archive step. formout is matched exactly, so
        /// "ofxv1" falls to the default branch.
        /// </summary>
        public static void TrtBatch(Settings pgmSettings, string filein, string fileout, bool quiet, string formout)
        {
            // myForm stays null when quiet, which is why every use of the form is guarded by
            // !quiet.
            BatchForm myForm = null;
            if (!quiet) 
            {
                myForm = new BatchForm();
                myForm.Label1.Text = pgmSettings.ProductVersion + "\n\n";
                myForm.Label1.Text += "FileIn  = " + filein + "\n";
                myForm.Label1.Text += "FileOut  = " + fileout + "\n\n";
                // Show is non-modal; Refresh repaints the label immediately because the long work
                // below runs on the same thread.
                myForm.Show();
                myForm.Label1.Refresh();
            }

            // The detected type selects the reader used in the switch below.
            ZalveVex.Ofx.Tools.FileTypeEnum fileType = ZalveVex.Ofx.Tools.GetFileType(filein);
            OfxProtocole myOfx=null;

            // An empty Config path means there is no configuration. LoadConfig can also return
            // null, and in either case normalization is skipped.
            string strConfig = pgmSettings.Config; CONFIG myCONFIG = null;
            if (!strConfig.Equals("")) { myCONFIG = ZalveVex.OfxConfig.Tools.LoadConfig(strConfig); }

            switch (fileType)
            {
                case ZalveVex.Ofx.Tools.FileTypeEnum.QIF:
                    if (!quiet) { myForm.Label1.Text += "Le fichier " + filein + " est un fichier QIF\n"; }
                    myOfx = ZalveVex.Ofx.Tools.ReadQifFile(filein, myCONFIG);
                    break;
                case ZalveVex.Ofx.Tools.FileTypeEnum.OFXV1:
                    if (!quiet) { myForm.Label1.Text += "Le fichier " + filein + " est un fichier OFX V1\n"; }
                    myOfx = ZalveVex.Ofx.Tools.ReadOfxV1File(filein, myCONFIG);
                    break;
                case ZalveVex.Ofx.Tools.FileTypeEnum.OFXV2:
                    if (!quiet) { myForm.Label1.Text += "Le fichier " + filein + " est un fichier OFX V2\n"; }
                    myOfx = ZalveVex.Ofx.Tools.ReadOfxV1File(filein, myCONFIG);
                    break;
                case ZalveVex.Ofx.Tools.FileTypeEnum.OFCVX:
                    if (!quiet) { myForm.Label1.Text += "Le fichier " + filein + " est un fichier OFC\n"; }
                    myOfx = ZalveVex.Ofx.Tools.ReadOfcFile(filein, myCONFIG);
                    break;
                // Files of undetermined type are tried as CSV.
                case ZalveVex.Ofx.Tools.FileTypeEnum.OTHER:
                    if (!quiet) { myForm.Label1.Text += "Le fichier " + filein + " est un fichier de type indéterminé, essai CSV\n"; }
                    myOfx = ZalveVex.Ofx.Tools.ReadCsvFile(filein, myCONFIG);
                    break;
                // Unreadable input stops processing here, and the progress form is closed.
                case ZalveVex.Ofx.Tools.FileTypeEnum.ERROR:
                    if (!quiet) { myForm.Label1.Text += "Erreur en lecture du fichier " + filein + "\n"; myForm.Close(); }
                    return;
            }
            if (!quiet) { myForm.Label1.Refresh();}

            // Config is assigned before Normalize is called on the parsed data.
            if (myCONFIG != null)
            {
                if (!quiet) { myForm.Label1.Text += "\nNormalisation du fichier\n"; myForm.Label1.Refresh(); }
                myOfx.Config = myCONFIG;
                myOfx.Normalize();
            }

            TextWriter writer = null;

            if (!quiet) { myForm.Label1.Text += "\nEcriture du fichier\n"; myForm.Label1.Refresh(); }                    

            switch (formout)
            { 
                case "OFXV2":
                    writer = new StreamWriter(fileout);
                    myOfx.Serialize2M2005(writer);
                    writer.Close();
                    break;
                case "OFXV1":
                    writer = new StreamWriter(fileout); 
                    OfxSerializer mySerializer2 = new OfxSerializer();
                    mySerializer2.Ofx = myOfx;
                    // WriteOfxV1, WriteOfc and WriteExcel close the writer themselves.
                    mySerializer2.WriteOfxV1(writer);
                    break;
                case "OFC":
                    writer = new StreamWriter(fileout); 
                    OfcSerializer mySerializer3 = new OfcSerializer();
                    mySerializer3.Ofx = myOfx;
                    mySerializer3.WriteOfc(writer);
                    break;
                case "EXCEL":
                    writer = new StreamWriter(fileout);
                    ExcelSerializer mySerializer4 = new ExcelSerializer(myOfx);
                    mySerializer4.WriteExcel(writer);
                    break;
                // "MNY" and any unknown name, for example "XYZ", write for the installed version.
                // 8.0 to 12.0 get OFX v1 through OfxSerializer; 14.0 or no install at all gets
                // Serialize2M2005.
                case "MNY":
                default:
                    switch (pgmSettings.MnyVersion)
                    {
                        case "12.0":
                        case "11.0":
                        case "10.0":
                        case "9.0":
                        case "8.0":
                            writer = new StreamWriter(fileout);
                            OfxSerializer mySerializer = new OfxSerializer();
                            mySerializer.Ofx = myOfx;
                            mySerializer.WriteOfxV1(writer);
                            break;
                        default:
                            writer = new StreamWriter(fileout);
                            myOfx.Serialize2M2005(writer);
                            writer.Close();
                            break;
                    }
                    break;
            }

            // A single Process instance serves both launches, and StartInfo is overwritten before
            // the browser start.
            Process myProcess = new Process();
            // The import needs the user setting, the WriteMny flag from the parsed data and an
            // installed importer. WaitForExit blocks until the importer ends.
            if (pgmSettings.RunMny && myOfx.WriteMny && !pgmSettings.MnyExePath.Equals(""))
            {
                if (!quiet) { myForm.Label1.Text += "\nEnvoi dans Money\n"; myForm.Label1.Refresh(); }
                // MnyImport was set along with the non-empty MnyExePath; the output path is quoted
                // so that spaces in it survive.
                myProcess.StartInfo.FileName = pgmSettings.MnyImport;
                myProcess.StartInfo.Arguments = "\"" + fileout + "\"";
                myProcess.Start();
                myProcess.WaitForExit();
            }

            // Gives the output file's directory for the stylesheet copies below.
            FileInfo f = new FileInfo(fileout);
            if (pgmSettings.RunIE && !quiet)
            {
                // Copies ofx.xsl and ofc.css from the executable's directory next to the output
                // file; existing copies there are never overwritten.
                if (File.Exists(pgmSettings.ExePathDir + "ofx.xsl") && !File.Exists(f.Directory.ToString() + @"\ofx.xsl"))
                {
                    File.Copy(pgmSettings.ExePathDir + "ofx.xsl", f.Directory.ToString() + @"\ofx.xsl");
                }
                if ((File.Exists(pgmSettings.ExePathDir + "ofc.css") && (!File.Exists(f.Directory.ToString() + @"\ofc.css"))))
                {
                    File.Copy(pgmSettings.ExePathDir + "ofc.css", f.Directory.ToString() + @"\ofc.css");
                }
                // The browser is started without waiting, and the method continues straight on to
                // archiving.
                myProcess.StartInfo.FileName = "iexplore.exe";
                myProcess.StartInfo.Arguments = "\"" + fileout + "\"";
                if (!quiet) { myForm.Label1.Text += "\nOuverture dans IE\n"; myForm.Label1.Refresh(); }
                myProcess.Start();
            }

            // Archiving needs a non-empty path, an existing file and the WriteDb flag from the
            // parsed data; DbConnection is opened before WriteArchive runs.
            if (!pgmSettings.Archive.Equals("") && File.Exists(pgmSettings.Archive) && myOfx.WriteDb)
            {
                myOfx.DbConnection(pgmSettings.Archive);
                if (!quiet) { myForm.Label1.Text += "\nEcriture dans l'archive " + pgmSettings.Archive + "\n"; myForm.Label1.Refresh(); }
                myOfx.WriteArchive(pgmSettings.Archive);
                if (!quiet) { myForm.Label1.Text += "\nFin de l'archivage\n"; myForm.Label1.Refresh(); }
            }
            // Closes the progress window on normal completion; the error branch closes it earlier.
            if (myForm != null) { myForm.Close(); }
        }

        /// <summary>
        /// Only shows the usage text in a message box; it does not parse any arguments.
        /// </summary>
        public static void Help()
        {
            MessageBox.Show("Syntaxe :\n\n" +
            "MnyBank fileIn fileOut\n" +
            "\tfileIn  fichier en entrée (requis)\n" +
            "\tfileOut fichier en sortie (facultatif)\n" +
            "\n" +
            "MnyBank -setup\n" +
            "\tChoix des traitements par défaut\n" +
            "\n" +
            "MnyBank -clear\n" +
            "\tEfface la configuration\n" +
            "\n" +
            "MnyBank -help\n" +
            "\tSyntaxe des paramètres d'appel du programme" , "Help", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// ShowDialog blocks until the wizard closes, and the wizard receives this same Settings
        /// instance.
        /// </summary>
        public static void Setup(Settings pgmSettings)
        {
            Wizard myForm = new Wizard(pgmSettings);
            myForm.ShowDialog();
        }
    }
}
