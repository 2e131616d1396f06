/*
 * Walks the user through a yes/no questionnaire that fills in the Settings object, showing one
 * question at a time in label1. Both buttons call trtStep, which uses the step field as a state
 * machine: each answer stores a flag, moves step forward and loads the next localized prompt from
 * the ResourceManager chosen by the settings' language. A yes on the first prompt, or the end of
 * the questions, leads to listConfig, which writes a summary, and then to step 999. At step 999,
 * yes saves and closes, and no restarts from step 0.
 */
namespace MnyBank
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.IO;
	using System.Resources;
	
	/// <summary>
	/// Wizard pour configurer le traitement des fichiers.
	/// </summary>	
	public class Wizard : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonNo;
        private System.Windows.Forms.Button buttonYes;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
		/// <summary>
		/// Receives the answers; only a yes at step 999 persists them through SaveSettings.
		/// </summary>
		private Settings settings;
		/// <summary>
		/// Current question: 0 is the opening prompt, 2 to 9 are the detailed questions and 999 is
		/// the confirmation of the summary.
		/// </summary>
		private int step=0;
		private ResourceManager res;

		//*********************************
		// Constructeur class Wizard
		//*********************************
		public Wizard (Settings pgmSettings)
		{
			settings = pgmSettings;
			step = 0;
			// Must be created before InitializeComponent, which reads the button captions from
			// res; the resource base name is "Local." followed by the language.
			res = new ResourceManager("Local."+pgmSettings.Language, System.Reflection.Assembly.GetExecutingAssembly());
			InitializeComponent();
			// Replaces the designer placeholder with the opening prompt, the same text shown again
			// when the summary is refused.
			label1.Text=(string)res.GetObject("Wizard.999.Text");
		}  // fin Wizard()

		//**************************
		// Initialise le contexte 
		//**************************		
		private void InitializeComponent()
		{
            System.Resources.ResourceManager c = new System.Resources.ResourceManager(typeof(Wizard));
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.buttonYes = new System.Windows.Forms.Button();
            this.buttonNo = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonYes
            // 
            this.buttonYes.Location = new System.Drawing.Point(16, 232);
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.TabIndex = 1;
            this.buttonYes.Text = ((string)(res.GetObject("Wizard.buttonYes.Text")));
            this.buttonYes.Click += new System.EventHandler(this.ButtonYesClick);
            // 
            // buttonNo
            // 
            this.buttonNo.Location = new System.Drawing.Point(336, 232);
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.TabIndex = 2;
            this.buttonNo.Text = ((string)(res.GetObject("Wizard.buttonNo.Text")));
            this.buttonNo.Click += new System.EventHandler(this.ButtonNoClick);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(400, 200);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            // 
            // Wizard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(426, 266);
            this.Controls.Add(this.buttonNo);
            this.Controls.Add(this.buttonYes);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(c.GetObject("$this.Icon")));
            this.Name = "Wizard";
            this.Text = "Wizard";
            this.ResumeLayout(false);

		}  // fin InitializeComponent()


		//*******************
		// Bouton oui
		//*******************
		private void ButtonYesClick(object sender, System.EventArgs e)
		{	trtStep(true);
		}  // fin ButtonYesClick()
		
		
		//*******************
		// Bouton non
		//*******************
		private void ButtonNoClick(object sender, System.EventArgs e)
		{	trtStep(false);
			
		}  // fin ButtonNoClick()	

		//********************************
		// Traitement des réponses 
		//********************************
		private void trtStep(bool reponse)
		{	switch (step)
			{	case 0: if (reponse)
						{	step++;
							// Yes on the opening prompt skips the questions and applies a preset:
							// both programs run, the ini check is on and only the ofc extension is
							// selected.
							settings.RunIE   = true;
							settings.RunMny  = true;
							settings.IniChk  = true;
							settings.SetQif  = false;
							settings.SetOfc  = true;
							settings.SetOfx  = false;
							listConfig();
							// Goes straight to the confirmation of the preset summary.
							step             = 999;
						}
						else
						{	label1.Text=(string)res.GetObject("Wizard.0.Text");
							// No on the opening prompt starts the detailed questions at step 2;
							// step 1 is never set.
							step = 2;
						}  // fin if (reponse)
						break;

				// Steps 2 to 7 share one pattern: the answer to the prompt on screen is stored,
				// then the next prompt is loaded.
				case 2: step++;
						settings.RunIE = reponse;
						label1.Text=(string)res.GetObject("Wizard.2.Text");
						break;

				case 3: step++;
						settings.RunMny = reponse;
						label1.Text=(string)res.GetObject("Wizard.3.Text");
						break;

				case 4: settings.IniChk = reponse;
						step++;
						label1.Text=(string)res.GetObject("Wizard.4.Text");
						break;

				case 5: settings.SetQif = reponse;
						step++;
						label1.Text=(string)res.GetObject("Wizard.5.Text");
						break;

				case 6: settings.SetOfc = reponse;
						step++;
						label1.Text=(string)res.GetObject("Wizard.6.Text");
						break;

				case 7: settings.SetOfx = reponse;
						step++;
						label1.Text=(string)res.GetObject("Wizard.7.Text");
						// The extra 7a text is added only when an archive path is already set.
						if (!settings.Archive.Equals(""))
						{	label1.Text += (string)res.GetObject("Wizard.7a.Text");}
						label1.Text += (string)res.GetObject("Wizard.7b.Text");
						break;

				// With an archive already set, yes shows its path and moves to step 9 to ask
				// whether to change it; with none, yes opens the file picker directly. No clears
				// the path and goes to the summary.
				case 8: step++;
						if (reponse == true)
						{	if (!settings.Archive.Equals(""))
							{	label1.Text=(string)res.GetObject("Wizard.8.Text")+settings.Archive+"\n\n"+(string)res.GetObject("Wizard.8a.Text");}
							else
							{	openFileDialog1.Filter = "ofc files (*.mdb)|*.mdb";
								// Preselects the current path only if that file exists.
								if (File.Exists(settings.Archive))
									{openFileDialog1.FileName=settings.Archive;}
								DialogResult result = openFileDialog1.ShowDialog();
								// Cancelling the picker keeps the previous Archive value.
								if (result == DialogResult.OK)
								{	settings.Archive = openFileDialog1.FileName;}
								listConfig();
								step=999;
							}  // fin if archive présent
						}
						else
						{        settings.Archive ="";
							listConfig();
							step=999;							
						}   // fin if (reponse == true)
						break;

				// Yes at step 9 lets the user pick another .mdb file; either answer then shows the
				// summary.
				case 9: step++;
						if (reponse == true)
						{	  openFileDialog1.Filter = "ofc files (*.mdb)|*.mdb";
							if (File.Exists(settings.Archive))
							{openFileDialog1.FileName=settings.Archive;}

							DialogResult result = openFileDialog1.ShowDialog();
							if (result == DialogResult.OK)
							{	settings.Archive = openFileDialog1.FileName;}
						}   // fin if (reponse == true)
        				listConfig();
        				step=999;
						break;

				case 999:
						if (reponse == true)
						{	settings.SaveSettings();
							if (settings.SetQif == true) {settings.AssignExt("qif");}
							if (settings.SetOfc == true) {	settings.AssignExt("ofc");}
							if (settings.SetOfx == true) {	settings.AssignExt("ofx");}
        					this.Close();
						}
						else
						{	step = 0;
							label1.Text=(string)res.GetObject("Wizard.999.Text");
						}
						break;

				// Any other step value, such as 1, closes the form.
				default:this.Close();
						break;
			}  // switch (step)
		}  // fin trtStep()



		//******************************
		// Affiche la liste des choix
		//******************************
		private void listConfig()
		{	label1.Text=(string)res.GetObject("Wizard.ls1.Text");
			// Each of the three flags appends its O resource text when true and its N text
			// otherwise.
			if (settings.RunIE == true)
			{label1.Text += (string)res.GetObject("Wizard.RunIEO.Text");}
			else
			{label1.Text += (string)res.GetObject("Wizard.RunIEN.Text");}
			if (settings.RunMny == true)
			{label1.Text += (string)res.GetObject("Wizard.RunMnyO.Text");}
			else
			{label1.Text += (string)res.GetObject("Wizard.RunMnyN.Text");}
			if (settings.IniChk == true)
			{label1.Text += (string)res.GetObject("Wizard.IniChkO.Text");}
			else
			{label1.Text += (string)res.GetObject("Wizard.IniChkN.Text");}

			// An empty Archive shows the ArchiveN text; otherwise the path is appended after
			// ArchiveO, followed by a period and a newline.
			if (settings.Archive.Equals(""))
			{label1.Text += (string)res.GetObject("Wizard.ArchiveN.Text");}
			else
			{label1.Text += (string)res.GetObject("Wizard.ArchiveO.Text")+
						settings.Archive+".\n";
			}  // fin if archive présent

			// The Ext heading appears only when at least one extension is selected, followed by
			// one indented line per selected extension; for example, SetOfc alone adds a single
			// Ofc line.
			if ((settings.SetQif == true) || (settings.SetOfc == true) ||
					(settings.SetOfx == true))
			{	label1.Text += (string)res.GetObject("Wizard.Ext.Text");
				if (settings.SetQif == true) {label1.Text += "\t \t . Qif\n";}
				if (settings.SetOfc == true) {label1.Text += "\t \t . Ofc\n";}
				if (settings.SetOfx == true) {label1.Text += "\t \t . Ofx\n";}
			}  // fin if qif, ofc, ofx
            // Closing text of the summary, shown while the step 999 answer is awaited.
            label1.Text += (string)res.GetObject("Wizard.ls2.Text");
		}  // fin listConfig()
	}  //  fin class Wizard
}  // fin namespace MnyBank
