namespace MnyBank
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	
	/// <summary>
	/// BatchForm utilisée en mode non-interactif par batch.
	/// </summary>
	public class BatchForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shown during unattended runs; callers write progress text through Label1.
		/// </summary>
		private System.Windows.Forms.Label label1;

		//**********************
		// Constructeur BatchForm
		//**********************
		public BatchForm ()
		{
			// Requis pour la prise en charge du concepteur
			InitializeComponent();
		}  // fin Constructeur BatchForm
	

		#region Windows Form Designer generated code
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager c = new System.Resources.ResourceManager(typeof(BatchForm));
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(416, 232);
			this.label1.TabIndex = 0;
			this.label1.Text = "label1";
			// 
			// BatchForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(434, 248);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(c.GetObject("$this.Icon")));
			this.Name = "BatchForm";
			this.Text = "BatchForm";
			this.ResumeLayout(false);

		}
		#endregion

		//*****************************
		// Accesseur label1
		//*****************************
		public System.Windows.Forms.Label Label1
		{  get {return label1;}
		   // Setting a new label only replaces the field. The control shown on the form is still
		   // the one added in InitializeComponent.
		   set {label1 = value;}
		}  // fin Accesseur label1
	}  // fin class BatchForm
}  // fin namespace MnyBank
