/*
 * Runs a multi-page introduction window. On load it shows either a compact 750x400 panel where the
 * user picks one of two scan modes and a UI language, or it goes straight to the first explanation
 * page. Every page is a full-size panel placed at the origin. Previous and Next sit on top of each
 * other at one spot, and navigation works only by calling BringToFront on one panel and one of
 * those buttons. A pill choice restores the size captured in Load, picks the next panel from
 * LocalSettings._FirstRun and tells the Main form to switch mode. State is shared through static
 * LocalSettings fields, and the first-run flag and language are persisted through VSSettings.
 */
using System;
using System.Text;
using System.Windows.Forms;
using CA = CyberLock.CurrentData;

namespace CyberLock
{
	/// <summary>
	/// Opacity starts at 0 from the designer and is raised to 1 in Shown and again after each pill
	/// choice, so the window is never seen half laid out.
	/// </summary>
	internal class HowItWorks : Form
	{
		/// <summary>
		/// Outer size recorded in Load before the welcome path shrinks the form. The pill handlers
		/// restore it so the 1024x500 pages fit again.
		/// </summary>
		int SizeBeforeMinimize_Width = 0;
		int SizeBeforeMinimize_Height = 0;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Read only in Load. A value of 1 shows the pill panel; any other value opens
		/// pnHowItWorks1 directly. It is stored after InitializeComponent and localize, which do
		/// not read it.
		/// </summary>
		int InitialBackgroundImage = 0;
		/// <summary>
		/// Found by the form Name "Main" in Application.OpenForms. Both pill handlers call SetMode
		/// on it.
		/// </summary>
		internal Main _Main;

		/// <summary>
		/// InitializeComponent must run first so that every control exists before localize writes
		/// its text.
		/// </summary>
		internal HowItWorks(int _InitialBackgroundImage)
		{
			this.InitializeComponent();

			_Main = (Main)Application.OpenForms["Main"];
			localize();

			InitialBackgroundImage = _InitialBackgroundImage;
		}
		
		#region Private events

		/// <summary>
		/// Width and Height are read before any resize, so they hold the designer size that the
		/// pill handlers restore later.
		/// </summary>
		private void HowItWorks_Load(object c, EventArgs e)
		{
			// Don't put Main On Top while in this window - messes up my skins.
			LocalSettings._DisableMainOnTop = true;
			
			// Get initial, minimized size:
			SizeBeforeMinimize_Width = this.Width;
			SizeBeforeMinimize_Height = this.Height;
			
			// Set the welcome screen:
			if (InitialBackgroundImage == 1)
			{
				// Matches pnPill's 750x400 bounds. Previous and Next sit at x=900, outside this
				// width, so they are out of view while the user chooses.
				this.Size = new System.Drawing.Size(750, 400);
				
				// The 1.5 test must come before the 1.25 test, because a DPI of 1.5 also passes
				// the 1.25 test. Below 1.25 the designer fonts stay. The sizes are in points, and
				// the 1.5 branch uses smaller points than the 1.25 branch. For example, lbChoose
				// gets 10pt at 1.5 and 14pt at 1.25.
				if (LocalSettings._ScreenDPI >= 1.5)
				{
					lbChoose.Font = new System.Drawing.Font(CA.FontFamilyUI, 10f, System.Drawing.FontStyle.Bold);
					btnRedPill.Font = new System.Drawing.Font(CA.FontFamilyUI, 7f, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
					lbRedPill.Font = new System.Drawing.Font(CA.FontFamilyUIRegular, 6f);
					btnBluePill.Font = new System.Drawing.Font(CA.FontFamilyUI, 7f, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
					lbBluePill.Font = new System.Drawing.Font(CA.FontFamilyUIRegular, 6f);
					lbWelcome1.Font = new System.Drawing.Font(CA.FontFamilyUI, 18f, System.Drawing.FontStyle.Bold);
					lbComputerLock.Font = new System.Drawing.Font(CA.FontFamilyUI, 10f, System.Drawing.FontStyle.Bold);
					lbToggle1.Font = new System.Drawing.Font(CA.FontFamilyUI, 8f, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
					lbWelcomeParagraph1.Font = new System.Drawing.Font(CA.FontFamilyUIRegular, 8f);
					lbWelcomeParagraph2.Font = new System.Drawing.Font(CA.FontFamilyUITitle, 8f);
					lbWelcomeParagraph3.Font = new System.Drawing.Font(CA.FontFamilyUITitle, 8f);
					lbWelcome2.Font = new System.Drawing.Font(CA.FontFamilyUI, 18f, System.Drawing.FontStyle.Bold);
					lbHowitWorks.Font = new System.Drawing.Font(CA.FontFamilyUIRegular, 10f, System.Drawing.FontStyle.Bold);
					lbToggle2.Font = new System.Drawing.Font(CA.FontFamilyUITooltip, 8f, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
					lbOFFMode.Font = new System.Drawing.Font(CA.FontFamilyUIRegular, 7f);
					lbONMode.Font = new System.Drawing.Font(CA.FontFamilyUITitle, 7f);
					lbBullet1.Font = new System.Drawing.Font(CA.FontFamilyUITitle, 7f);
					lbBullet2.Font = new System.Drawing.Font(CA.FontFamilyUISemibold, 7f);
					lbBullet3.Font = new System.Drawing.Font(CA.FontFamilyUITitle, 7f);
					lbHowToAllow.Font = new System.Drawing.Font(CA.FontFamilyUIRemarks, 9f, System.Drawing.FontStyle.Bold);
					lbAutoAllow.Font = new System.Drawing.Font(CA.FontFamilyUIMenu, 8f, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
					lbHowItWorks2Paragraph1.Font = new System.Drawing.Font(CA.FontFamilyUIRegular, 7f);
					lbHowItWorks2Paragraph2.Font = new System.Drawing.Font(CA.FontFamilyUITitle, 7f);
					lbCloudBasedScanning.Font = new System.Drawing.Font(CA.FontFamilyUIRemarks, 9f, System.Drawing.FontStyle.Bold);
					lbHowItWorks2Paragraph3.Font = new System.Drawing.Font(CA.FontFamilyUITooltip, 7f);
					lbHowItWorks2Paragraph4.Font = new System.Drawing.Font(CA.FontFamilyUITitle, 7f);
				}
				else if (LocalSettings._ScreenDPI >= 1.25)
				{
					lbChoose.Font = new System.Drawing.Font(CA.FontFamilyUI, 14f, System.Drawing.FontStyle.Bold);
					btnRedPill.Font = new System.Drawing.Font(CA.FontFamilyUITitle, 10f, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
					lbRedPill.Font = new System.Drawing.Font(CA.FontFamilyUIRegular, 9f);
					btnBluePill.Font = new System.Drawing.Font(CA.FontFamilyUISemibold, 10f, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
					lbBluePill.Font = new System.Drawing.Font(CA.FontFamilyUITitle, 9f);
					lbWelcome1.Font = new System.Drawing.Font(CA.FontFamilySemibold, 25f, System.Drawing.FontStyle.Bold);
					lbComputerLock.Font = new System.Drawing.Font(CA.FontFamilyUITooltip, 14f, System.Drawing.FontStyle.Bold);
					lbToggle1.Font = new System.Drawing.Font(CA.FontFamilyUI, 11f, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
					lbWelcomeParagraph1.Font = new System.Drawing.Font(CA.FontFamilyUIRegular, 11f);
					lbWelcomeParagraph2.Font = new System.Drawing.Font(CA.FontFamilyUITitle, 11f);
					lbWelcomeParagraph3.Font = new System.Drawing.Font(CA.FontFamilySemibold, 11f);
					lbWelcome2.Font = new System.Drawing.Font(CA.FontFamilyUI, 25f, System.Drawing.FontStyle.Bold);
					lbHowitWorks.Font = new System.Drawing.Font(CA.FontFamilySemibold, 14f, System.Drawing.FontStyle.Bold);
					lbToggle2.Font = new System.Drawing.Font(CA.FontFamilyUITitle, 11f, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
					lbOFFMode.Font = new System.Drawing.Font(CA.FontFamilyUITooltip, 9f);
					lbONMode.Font = new System.Drawing.Font(CA.FontFamilySemibold, 9f);
					lbBullet1.Font = new System.Drawing.Font(CA.FontFamilyUIRegular, 9f);
					lbBullet2.Font = new System.Drawing.Font(CA.FontFamilyUISemilight, 9f);
					lbBullet3.Font = new System.Drawing.Font(CA.FontFamilySemibold, 9f);
					lbHowToAllow.Font = new System.Drawing.Font(CA.FontFamilyUILight, 13f, System.Drawing.FontStyle.Bold);
					lbAutoAllow.Font = new System.Drawing.Font(CA.FontFamilyUITitle, 11f, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
					lbHowItWorks2Paragraph1.Font = new System.Drawing.Font(CA.FontFamilySemibold, 9f);
					lbHowItWorks2Paragraph2.Font = new System.Drawing.Font(CA.FontFamilyUIRegular, 9f);
					lbCloudBasedScanning.Font = new System.Drawing.Font(CA.FontFamilyUITitle, 13f, System.Drawing.FontStyle.Bold);
					lbHowItWorks2Paragraph3.Font = new System.Drawing.Font(CA.FontFamilyUIRegular, 9f);
					lbHowItWorks2Paragraph4.Font = new System.Drawing.Font(CA.FontFamilyUISemilight, 9f);
				}
				
				// Shows the flag and language name for the current LocalSettings._UILanguage
				// before the pill panel is made visible.
				setFlagSelector();
				
				// Rebuilds the two pill descriptions from the resource strings: a title, a blank
				// line and then the explanation.
				lbRedPill.Text = CA.RM.GetString("SCANNER_ONLY") + Environment.NewLine + Environment.NewLine + CA.RM.GetString("MANUAL_SCAN_APPROVE_MALICIOUS");
				lbBluePill.Text = CA.RM.GetString("AUTOPILOT_MODE") + Environment.NewLine + Environment.NewLine + CA.RM.GetString("APPROVES_ONLY_CLASSIC");
				// pnPill is hidden in the designer, and this is the only place it is shown.
				pnPill.Visible = true;
			}
			else
			{
				// The last BringToFront wins. Previous then Next leaves Next on top, because both
				// buttons share location (900, 7).
				pnHowItWorks1.BringToFront();
				btnPrevious.BringToFront();
				btnNext.BringToFront();
			}
			
			// The clip region starts one pixel in from the left and top and is two pixels shorter.
			// For the 200x33 combo that is (1,1,200,31), which hides the control's own edge.
			// cbbUILanguage_Paint draws the visible border on pnPill instead.
			cbbUILanguage.Region = new System.Drawing.Region(new System.Drawing.Rectangle(1, 1, cbbUILanguage.Width, cbbUILanguage.Height - 2));
			
			// Center again to update position:
			this.CenterToScreen();
		}
		
		/// <summary>
		/// Runs after Load has resized and centred the form, so making it opaque here shows it in
		/// its final place.
		/// </summary>
		private void HowItWorks_Shown(object c, EventArgs e)
		{
			// Put form on top - prevents it going behind another window:
			this.BringToFront();
			
			this.Opacity = 1;
		}
		
		/// <summary>
		/// The main-on-top flag is only released when no settings window or mini prompt is open,
		/// since those still need it off. The first-run flag is cleared and saved however the
		/// window is closed.
		/// </summary>
		private void HowItWorks_FormClosing(object c, FormClosingEventArgs e)
		{
			// Free up Main to be placed normally
			if (!Utilities.IsCyberLockSettingsOrMiniPromptOpen())
			{
				LocalSettings._DisableMainOnTop = false;
			}
			
			// btnNext_Click may already have cleared this in memory. Only here is the value
			// written to VSSettings.
			LocalSettings._FirstRun = false;
			
			// Save in Visual State flag:
			VSSettings.SetBooleanItem("FirstRun", LocalSettings._FirstRun);
		}
		
		/// <summary>
		/// Two presses cover the pages. On first run the first press leaves the welcome page for
		/// pnHowItWorks1 and clears _FirstRun. The next press goes to pnHowItWorks2 and raises
		/// Previous over Next, so the shared button spot becomes Previous.
		/// </summary>
		private void btnNext_Click(object c, EventArgs e)
		{
			if (LocalSettings._FirstRun)
			{
				LocalSettings._FirstRun = false;
				
				// Move forward to How It Works window:
				pnHowItWorks1.BringToFront();
				// Keeps Next covering Previous while on page 1.
				btnNext.BringToFront();
			}
			else
			{
				// Move forward:
				pnHowItWorks2.BringToFront();
				// Previous now covers Next, so page 2 offers only a way back.
				btnPrevious.BringToFront();
			}
		}
		
		/// <summary>
		/// Always returns to pnHowItWorks1, never to the welcome page, and puts Next back on top.
		/// </summary>
		private void btnPrevious_Click(object c, EventArgs e)
		{
			// Move back:
			pnHowItWorks1.BringToFront();
			btnNext.BringToFront();
		}
		
		// Buttons in welcome dialog:
		private void btnRedPill_Click(object c, EventArgs e)
		{
			// The button and its label both lead to one handler. The label covers most of the
			// button (325x260 at 16,35 inside 375x300), so clicks on the text land on the label.
			BeASheep();
		}
		
		private void lbRedPill_Click(object c, EventArgs e)
		{
			BeASheep();
		}
		
		/// <summary>
		/// Red pill choice. It differs from BeASheepdog only in overwriting lbWelcomeParagraph3 and
		/// in the mode it sets, so layout changes must be made in both.
		/// </summary>
		private void BeASheep()
		{
			// Overwrites the text localize gave this label. The language combo sits on pnPill,
			// which is hidden a few lines below, so no later language change can reset it.
			lbWelcomeParagraph3.Text = CA.RM.GetString("DETECTION_ONLY") + " " + CA.RM.GetString("WELCOME_NO_SCANNER_HELPER");
			// The form stays invisible while it is resized, its panels reordered and it is
			// recentred, so none of those steps is seen.
			this.Opacity = 0;
			
			// Hide welcome dialog:
			pnPill.Visible = false;
			
			// Expand the screen if from "What is minimized" mode:
			this.Size = new System.Drawing.Size(SizeBeforeMinimize_Width, SizeBeforeMinimize_Height);
			
			// Bring in the "How It Works" window:
			if (LocalSettings._FirstRun)
			{
				// On first run the sequence starts at the welcome page; otherwise it skips to page
				// 1.
				pnWelcome.BringToFront();
			}
			else
			{
				pnHowItWorks1.BringToFront();
			}
			
			// Previous is raised first and Next last, so Next is the button shown.
			btnPrevious.BringToFront();
			btnNext.BringToFront();
			
			this.CenterToScreen();
			
			// Forces a full repaint at the new size before opacity returns to 1, so the window
			// reappears already drawn.
			this.Refresh();
			
			this.Opacity = 1;
			
			// Switch scan mode to SmartON:
			LocalSettings._SavedMode = 3;
			
			// _SavedMode is set before SetMode, and the stored number and the VSMode passed must
			// stay paired.
			_Main.SetMode(VSMode.SmartON);
		}
		
		private void btnBluePill_Click(object c, EventArgs e)
		{
			BeASheepdog();
		}
		
		private void lbBluePill_Click(object c, EventArgs e)
		{
			BeASheepdog();
		}
		
		/// <summary>
		/// Blue pill choice. It leaves lbWelcomeParagraph3 as localize set it and stores 6 with
		/// VSMode.AutoPilot.
		/// </summary>
		private void BeASheepdog()
		{
			this.Opacity = 0;
			
			// Hide welcome dialog:
			pnPill.Visible = false;
			
			// Expand the screen if from "What is minimized" mode:
			this.Size = new System.Drawing.Size(SizeBeforeMinimize_Width, SizeBeforeMinimize_Height);
			
			// Bring in the "How It Works" window:
			if (LocalSettings._FirstRun)
			{
				pnWelcome.BringToFront();
			}
			else
			{
				pnHowItWorks1.BringToFront();
			}
			
			btnPrevious.BringToFront();
			btnNext.BringToFront();
			
			this.CenterToScreen();
			
			this.Refresh();
			
			this.Opacity = 1;
			
			// Switch scan mode to AutoPilot:
			LocalSettings._SavedMode = 6;
			
			// Uses the Main form looked up in the constructor.
			_Main.SetMode(VSMode.AutoPilot);
		}
		
		#endregion
		
		#region Event handlers
		
		/// <summary>
		/// Hover feedback on the red pill button. Enter and leave each recolour pnRedPill from an
		/// HTML colour string through ColorTranslator.FromHtml.
		/// </summary>
		private void btnRedPill_MouseEnter(object c, EventArgs e)
		{
			pnRedPill.BackColor = System.Drawing.ColorTranslator.FromHtml("");
		}
		
		private void btnRedPill_MouseLeave(object c, EventArgs e)
		{
			pnRedPill.BackColor = System.Drawing.ColorTranslator.FromHtml("");
		}
		
		private void btnBluePill_MouseEnter(object c, EventArgs e)
		{
			pnBluePill.BackColor = System.Drawing.ColorTranslator.FromHtml("");
		}
		
		private void btnBluePill_MouseLeave(object c, EventArgs e)
		{
			pnBluePill.BackColor = System.Drawing.ColorTranslator.FromHtml("");
		}
		
		/// <summary>
		/// Moving onto the label counts as leaving the button, because the label overlaps it. The
		/// label handlers therefore recolour both the panel and the button.
		/// </summary>
		private void lbRedPill_MouseEnter(object c, EventArgs e)
		{
			pnRedPill.BackColor = System.Drawing.ColorTranslator.FromHtml("");
			btnRedPill.BackColor = System.Drawing.ColorTranslator.FromHtml("");
		}
		
		private void lbRedPill_MouseLeave(object c, EventArgs e)
		{
			pnRedPill.BackColor = System.Drawing.ColorTranslator.FromHtml("");
			btnRedPill.BackColor = System.Drawing.ColorTranslator.FromHtml("");
		}

		/// <summary>
		/// Blue label hover, mirroring the red label handlers. Panel and button are both recoloured
		/// for the same reason.
		/// </summary>
		private void lbBluePill_MouseEnter(object c, EventArgs e)
		{
			pnBluePill.BackColor = System.Drawing.ColorTranslator.FromHtml("");
			btnBluePill.BackColor = System.Drawing.ColorTranslator.FromHtml("");
		}
		
		private void lbBluePill_MouseLeave(object c, EventArgs e)
		{
			pnBluePill.BackColor = System.Drawing.ColorTranslator.FromHtml("");
			btnBluePill.BackColor = System.Drawing.ColorTranslator.FromHtml("");
		}

		/// <summary>
		/// DrawRectangle with a one-pixel pen covers width+1 by height+1 pixels, hence the -1. For
		/// a 1024x500 client area the rectangle is (0,0,1023,499) and its right edge lands on
		/// column 1023.
		/// </summary>
		private void HowItWorks_Paint(object c, PaintEventArgs e)
		{
			// Draw border
			using (System.Drawing.Pen borderPen = new System.Drawing.Pen(Colors.ControlBorderColor, 1))
			{
				System.Drawing.Rectangle borderRect = new System.Drawing.Rectangle(0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
				
				e.Graphics.DrawRectangle(borderPen, borderRect);
			}
		}

		#endregion
		
		#region Private methods
		
		/// <summary>
		/// Called from the constructor and after every language change. CA.SetCulture runs first so
		/// the RM lookups use the selected culture. If RM is null no text changes. Any exception is
		/// logged, and labels assigned before the failure keep their new text.
		/// </summary>
		private void localize()
		{
			try
			{
				CA.SetCulture();

				if (CA.RM != null)
				{
					btnPrevious.Text = CA.RM.GetString("PREVIOUS");
					btnNext.Text = CA.RM.GetString("NEXT");
					btnRedPill.Text = CA.RM.GetString("YOU_TAKE_THE_RED_PILL");
					btnBluePill.Text = CA.RM.GetString("YOU_TAKE_THE_BLUE_PILL");
					lbRedPill.Text = CA.RM.GetString("SCANNER_ONLY") + Environment.NewLine + Environment.NewLine + CA.RM.GetString("MANUAL_SCAN_APPROVE_MALICIOUS");
					lbBluePill.Text = CA.RM.GetString("AUTOPILOT_MODE") + Environment.NewLine + Environment.NewLine + CA.RM.GetString("APPROVES_ONLY_CLASSIC");
					lbChoose.Text = CA.RM.GetString("CHOOSE_YOUR_PILL");
					lbWelcome1.Text = CA.RM.GetString("CHOOSE_YOUR_PILL");
					lbComputerLock.Text = CA.RM.GetString("COMPUTER_LOCK_SOFTWARE");
					lbToggle1.Text = CA.RM.GetString("SMARTON_OR_AUTOPILOT_MODE");
					lbWelcomeParagraph1.Text = CA.RM.GetString("DETECTION_ONLY") + " " + CA.RM.GetString("WELCOME_PARAGRAPH_1");
					lbWelcomeParagraph2.Text = CA.RM.GetString("SMARTON_MODE") + " - " + CA.RM.GetString("WELCOME_PARAGRAPH_2");
					lbWelcomeParagraph3.Text = CA.RM.GetString("AUTOPILOT_MODE") + " - " + CA.RM.GetString("DETECTION_ONLY");
					lbWelcome2.Text = CA.RM.GetString("CHOOSE_YOUR_PILL");
					lbHowitWorks.Text = CA.RM.GetString("HOW_IT_WORKS");
					lbToggle2.Text = CA.RM.GetString("SMARTON_OR_AUTOPILOT_MODE");
					lbOFFMode.Text = CA.RM.GetString("SCANNER_ONLY") + ": " + CA.RM.GetString("USER_INTERVENTION") + " = " + CA.RM.GetString("MANUAL_OR_SMART");
					lbONMode.Text = CA.RM.GetString("AUTOPILOT_MODE") + ": " + CA.RM.GetString("SETTINGS") + " => " + CA.RM.GetString("USER_INTERVENTION") + " = " + CA.RM.GetString("AUTO");
					lbBullet1.Text = CA.RM.GetString("ALLOWS_OR_BLOCKS");
					lbBullet2.Text = CA.RM.GetString("APPROVES_ONLY_CLASSIC");
					lbBullet3.Text = CA.RM.GetString("UTILITIES_AND_COMMERCIAL");
					lbHowToAllow.Text = CA.RM.GetString("AUTOMATIC_REPUTATION");
					lbAutoAllow.Text = CA.RM.GetString("AUTOMATIC_REPUTATION");
					lbHowItWorks2Paragraph1.Text = CA.RM.GetString("WHAT_HAPPENS_FIRST_PART_1") + " " + CA.RM.GetString("WHAT_HAPPENS_FIRST_PART_1");
					lbHowItWorks2Paragraph2.Text = CA.RM.GetString("CLOUD_BASED_SCANNING");
					lbCloudBasedScanning.Text = CA.RM.GetString("CLOUD_BASED_SCANNING");
					lbAutoAnalyzes.Text = CA.RM.GetString("AUTOMATICALLY_ANALYZES");
					lbHowItWorks2Paragraph3.Text = CA.RM.GetString("AUTOMATICALLY_REVIEWS_PLEASE_WAIT");
					lbHowItWorks2Paragraph4.Text = CA.RM.GetString("MINIMUM_USER_INTERVENTION");
					// The window title uses the same key as the lbHowitWorks heading.
					this.Text = CA.RM.GetString("HOW_IT_WORKS");
				}
			}
			catch (Exception exceptionGetTextValue)
			{
				DeveloperLog.LogError("Localize() => " + exceptionGetTextValue.Message + Environment.NewLine + exceptionGetTextValue.StackTrace);
			}
		}
		
		/// <summary>
		/// The culture strings are tested in the same order as the combo items and the switch in
		/// cbbUILanguage_SelectedIndexChanged. A _UILanguage that matches none of them leaves the
		/// designer's English text and en_US flag.
		/// </summary>
		private void setFlagSelector()
		{
			if (LocalSettings._UILanguage == "bg-BG")
			{
				cbbUILanguage.Text = CA.RM.GetString("UILanguageNameINT_BG_BG");
				pbFlag.BackgroundImage = Properties.Resources.flag_bg_BG;
			}
			else if (LocalSettings._UILanguage == "zh-CN")
			{
				cbbUILanguage.Text = CA.RM.GetString("UILanguageNameINT_ZH_CN");
				pbFlag.BackgroundImage = Properties.Resources.flag_zh_CN;
			}
			else if (LocalSettings._UILanguage == "cs-CZ")
			{
				cbbUILanguage.Text = CA.RM.GetString("UILanguageNameINT_CS_CZ");
				pbFlag.BackgroundImage = Properties.Resources.flag_cs_CZ;
			}
			else if (LocalSettings._UILanguage == "da-DK")
			{
				cbbUILanguage.Text = CA.RM.GetString("UILanguageNameINT_DA_DK");
				pbFlag.BackgroundImage = Properties.Resources.flag_da_DK;
			}
			else if (LocalSettings._UILanguage == "nl-NL")
			{
				cbbUILanguage.Text = CA.RM.GetString("UILanguageNameINT_NL_NL");
				pbFlag.BackgroundImage = Properties.Resources.flag_nl_NL;
			}
			else if (LocalSettings._UILanguage == "en-US")
			{
				cbbUILanguage.Text = CA.RM.GetString("UILanguageNameINT_EN_US");
				pbFlag.BackgroundImage = Properties.Resources.flag_en_US;
			}
			else if (LocalSettings._UILanguage == "et-EE")
			{
				cbbUILanguage.Text = CA.RM.GetString("UILanguageNameINT_ET_EE");
				pbFlag.BackgroundImage = Properties.Resources.flag_et_EE;
			}
			else if (LocalSettings._UILanguage == "fi-FI")
			{
				cbbUILanguage.Text = CA.RM.GetString("UILanguageNameINT_FI_FI");
				pbFlag.BackgroundImage = Properties.Resources.flag_fi_FI;
			}
			else if (LocalSettings._UILanguage == "fr-FR")
			{
				cbbUILanguage.Text = CA.RM.GetString("UILanguageNameINT_FR_FR");
				pbFlag.BackgroundImage = Properties.Resources.flag_fr_FR;
			}
			else if (LocalSettings._UILanguage == "de-DE")
			{
				cbbUILanguage.Text = CA.RM.GetString("UILanguageNameINT_DE_DE");
				pbFlag.BackgroundImage = Properties.Resources.flag_de_DE;
			}
			else if (LocalSettings._UILanguage == "el-GR")
			{
				cbbUILanguage.Text = CA.RM.GetString("UILanguageNameINT_EL_GR");
				pbFlag.BackgroundImage = Properties.Resources.flag_el_GR;
			}
			else if (LocalSettings._UILanguage == "hu-HU")
			{
				cbbUILanguage.Text = CA.RM.GetString("UILanguageNameINT_HU_HU");
				pbFlag.BackgroundImage = Properties.Resources.flag_hu_HU;
			}
			else if (LocalSettings._UILanguage == "it-IT")
			{
				cbbUILanguage.Text = CA.RM.GetString("UILanguageNameINT_IT_IT");
				pbFlag.BackgroundImage = Properties.Resources.flag_it_IT;
			}
			else if (LocalSettings._UILanguage == "ja-JP")
			{
				cbbUILanguage.Text = CA.RM.GetString("UILanguageNameINT_JA_JP");
				pbFlag.BackgroundImage = Properties.Resources.flag_ja_JP;
			}
			else if (LocalSettings._UILanguage == "lv-LV")
			{
				cbbUILanguage.Text = CA.RM.GetString("UILanguageNameINT_LV_LV");
				pbFlag.BackgroundImage = Properties.Resources.flag_lv_LV;
			}
			else if (LocalSettings._UILanguage == "lt-LT")
			{
				cbbUILanguage.Text = CA.RM.GetString("UILanguageNameINT_LT_LT");
				pbFlag.BackgroundImage = Properties.Resources.flag_lt_LT;
			}
			else if (LocalSettings._UILanguage == "pl-PL")
			{
				cbbUILanguage.Text = CA.RM.GetString("UILanguageNameINT_PL_PL");
				pbFlag.BackgroundImage = Properties.Resources.flag_pl_PL;
			}
			else if (LocalSettings._UILanguage == "pt-PT")
			{
				cbbUILanguage.Text = CA.RM.GetString("UILanguageNameINT_PT_PT");
				pbFlag.BackgroundImage = Properties.Resources.flag_pt_PT;
			}
			else if (LocalSettings._UILanguage == "pt-BR")
			{
				cbbUILanguage.Text = CA.RM.GetString("UILanguageNameINT_PT_BR");
				pbFlag.BackgroundImage = Properties.Resources.flag_pt_BR;
			}
			else if (LocalSettings._UILanguage == "ro-RO")
			{
				cbbUILanguage.Text = CA.RM.GetString("UILanguageNameINT_RO_RO");
				pbFlag.BackgroundImage = Properties.Resources.flag_ro_RO;
			}
			else if (LocalSettings._UILanguage == "ru-RU")
			{
				cbbUILanguage.Text = CA.RM.GetString("UILanguageNameINT_RU_RU");
				pbFlag.BackgroundImage = Properties.Resources.flag_ru_RU;
			}
			else if (LocalSettings._UILanguage == "sk-SK")
			{
				cbbUILanguage.Text = CA.RM.GetString("UILanguageNameINT_SK_SK");
				pbFlag.BackgroundImage = Properties.Resources.flag_sk_SK;
			}
			else if (LocalSettings._UILanguage == "sl-SI")
			{
				cbbUILanguage.Text = CA.RM.GetString("UILanguageNameINT_SL_SI");
				pbFlag.BackgroundImage = Properties.Resources.flag_sl_SI;
			}
			else if (LocalSettings._UILanguage == "es-ES")
			{
				cbbUILanguage.Text = CA.RM.GetString("UILanguageNameINT_ES_ES");
				pbFlag.BackgroundImage = Properties.Resources.flag_es_ES;
			}
			else if (LocalSettings._UILanguage == "sv-SE")
			{
				cbbUILanguage.Text = CA.RM.GetString("UILanguageNameINT_SV_SE");
				pbFlag.BackgroundImage = Properties.Resources.flag_sv_SE;
			}
			else if (LocalSettings._UILanguage == "tr-TR")
			{
				cbbUILanguage.Text = CA.RM.GetString("UILanguageNameINT_TR_TR");
				pbFlag.BackgroundImage = Properties.Resources.flag_tr_TR;
			}
			else if (LocalSettings._UILanguage == "uk-UA")
			{
				cbbUILanguage.Text = CA.RM.GetString("UILanguageNameINT_UK_UA");
				pbFlag.BackgroundImage = Properties.Resources.flag_uk_UA;
			}
		}
			
		/// <summary>
		/// Index -1 means nothing is selected, and the handler returns before anything is saved or
		/// relocalized.
		/// </summary>
		private void cbbUILanguage_SelectedIndexChanged(object c, EventArgs e)
		{
			if (cbbUILanguage.SelectedIndex == -1)
			{
				return;
			}
			
			// The boxed index is converted back by Convert.ToInt32. The case numbers follow the
			// order of the 27 entries in cbbUILanguage.Items, so index 5, "English (United
			// States)", maps to "en-US". Adding or reordering items means changing this switch and
			// setFlagSelector together.
			object itemCulture = cbbUILanguage.SelectedIndex;
			
			// http://stackoverflow.com/questions/3545402/how-to-switch-text-in-a-combobox-based-on-item-chosen
			// Why switch instead of if-then?: http://msdn.microsoft.com/en-us/vcsharp/ff979426.aspx#cpp8switch_topic2
			// Switch can cast to int, so I pass the cbb Index, which increments with the same ordinal numbers I use to store language selection:
			
			switch (System.Convert.ToInt32(itemCulture))
			{
				case 0:
					LocalSettings._UILanguage = "bg-BG";
					pbFlag.BackgroundImage = Properties.Resources.flag_bg_BG;
					break;
				case 1:
					LocalSettings._UILanguage = "zh-CN";
					pbFlag.BackgroundImage = Properties.Resources.flag_zh_CN;
					break;
				case 2:
					LocalSettings._UILanguage = "cs-CZ";
					pbFlag.BackgroundImage = Properties.Resources.flag_cs_CZ;
					break;
				case 3:
					LocalSettings._UILanguage = "da-DK";
					pbFlag.BackgroundImage = Properties.Resources.flag_da_DK;
					break;
				case 4:
					LocalSettings._UILanguage = "nl-NL";
					pbFlag.BackgroundImage = Properties.Resources.flag_nl_NL;
					break;
				case 5:
					LocalSettings._UILanguage = "en-US";
					pbFlag.BackgroundImage = Properties.Resources.flag_en_US;
					break;
				case 6:
					LocalSettings._UILanguage = "et-EE";
					pbFlag.BackgroundImage = Properties.Resources.flag_et_EE;
					break;
				case 7:
					LocalSettings._UILanguage = "fi-FI";
					pbFlag.BackgroundImage = Properties.Resources.flag_fi_FI;
					break;
				case 8:
					LocalSettings._UILanguage = "fr-FR";
					pbFlag.BackgroundImage = Properties.Resources.flag_fr_FR;
					break;
				case 9:
					LocalSettings._UILanguage = "de-DE";
					pbFlag.BackgroundImage = Properties.Resources.flag_de_DE;
					break;
				case 10:
					LocalSettings._UILanguage = "el-GR";
					pbFlag.BackgroundImage = Properties.Resources.flag_el_GR;
					break;
				case 11:
					LocalSettings._UILanguage = "hu-HU";
					pbFlag.BackgroundImage = Properties.Resources.flag_hu_HU;
					break;
				case 12:
					LocalSettings._UILanguage = "it-IT";
					pbFlag.BackgroundImage = Properties.Resources.flag_it_IT;
					break;
				case 13:
					LocalSettings._UILanguage = "ja-JP";
					pbFlag.BackgroundImage = Properties.Resources.flag_ja_JP;
					break;
				case 14:
					LocalSettings._UILanguage = "lv-LV";
					pbFlag.BackgroundImage = Properties.Resources.flag_lv_LV;
					break;
				case 15:
					LocalSettings._UILanguage = "lt-LT";
					pbFlag.BackgroundImage = Properties.Resources.flag_lt_LT;
					break;
				case 16:
					LocalSettings._UILanguage = "pl-PL";
					pbFlag.BackgroundImage = Properties.Resources.flag_pl_PL;
					break;
				case 17:
					LocalSettings._UILanguage = "pt-PT";
					pbFlag.BackgroundImage = Properties.Resources.flag_pt_PT;
					break;
				case 18:
					LocalSettings._UILanguage = "pt-BR";
					pbFlag.BackgroundImage = Properties.Resources.flag_pt_BR;
					break;
				case 19:
					LocalSettings._UILanguage = "ro-RO";
					pbFlag.BackgroundImage = Properties.Resources.flag_ro_RO;
					break;
				case 20:
					LocalSettings._UILanguage = "ru-RU";
					pbFlag.BackgroundImage = Properties.Resources.flag_ru_RU;
					break;
				case 21:
					LocalSettings._UILanguage = "sk-SK";
					pbFlag.BackgroundImage = Properties.Resources.flag_sk_SK;
					break;
				case 22:
					LocalSettings._UILanguage = "sl-SI";
					pbFlag.BackgroundImage = Properties.Resources.flag_sl_SI;
					break;
				case 23:
					LocalSettings._UILanguage = "es-ES";
					pbFlag.BackgroundImage = Properties.Resources.flag_es_ES;
					break;
				case 24:
					LocalSettings._UILanguage = "sv-SE";
					pbFlag.BackgroundImage = Properties.Resources.flag_sv_SE;
					break;
				case 25:
					LocalSettings._UILanguage = "tr-TR";
					pbFlag.BackgroundImage = Properties.Resources.flag_tr_TR;
					break;
				case 26:
					LocalSettings._UILanguage = "uk-UA";
					pbFlag.BackgroundImage = Properties.Resources.flag_uk_UA;
					break;
			}
			
			// The chosen culture is persisted before localize runs. localize then calls
			// CA.SetCulture and reloads every label in the new language.
			VSSettings.SetStringItem("UILanguage", LocalSettings._UILanguage);
			
			// Redraw interface to affect language change:
			localize();
		}
		
		/// <summary>
		/// Attached to pnPill.Paint, so the combo's Location is already in pnPill coordinates. With
		/// the combo at (250,16) and 200x33, the rectangle is (249,15,201,34). Its pixels run from
		/// 249 to 450 across and 15 to 49 down, one pixel outside the combo on every side.
		/// </summary>
		void cbbUILanguage_Paint(object sender, PaintEventArgs e)
		{
			// Draw border
			using (System.Drawing.Pen borderPen = new System.Drawing.Pen(Colors.ControlBorderColor))
			{
				e.Graphics.DrawRectangle(borderPen, new System.Drawing.Rectangle(cbbUILanguage.Location.X - 1, cbbUILanguage.Location.Y - 1, cbbUILanguage.Width + 1, cbbUILanguage.Height + 1));
			}
		}
		
		#endregion
		
		#region Form Designer
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// components is only disposed when Dispose is called explicitly with disposing true
			// and the container was created.
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds every control and attaches all the event handlers above. The order of
		/// Controls.Add sets the stacking: the first added is frontmost, giving btnNext,
		/// btnPrevious, pnPill, pnWelcome, pnHowItWorks1, then pnHowItWorks2. The Text values set
		/// here are overwritten by localize in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HowItWorks));
			this.btnPrevious = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.pnPill = new DoubleBufferedPanel();
			this.pbFlag = new System.Windows.Forms.PictureBox();
			this.cbbUILanguage = new System.Windows.Forms.ComboBox();
			this.pnRedPill = new DoubleBufferedPanel();
			this.lbRedPill = new System.Windows.Forms.Label();
			this.btnRedPill = new System.Windows.Forms.Button();
			this.pnBluePill = new DoubleBufferedPanel();
			this.lbBluePill = new System.Windows.Forms.Label();
			this.btnBluePill = new System.Windows.Forms.Button();
			this.lbChoose = new System.Windows.Forms.Label();
			this.pnWelcome = new DoubleBufferedPanel();
			this.lbWelcomeParagraph3 = new System.Windows.Forms.Label();
			this.lbWelcomeParagraph2 = new System.Windows.Forms.Label();
			this.lbWelcomeParagraph1 = new System.Windows.Forms.Label();
			this.lbWelcome1 = new System.Windows.Forms.Label();
			this.lbComputerLock = new System.Windows.Forms.Label();
			this.lbToggle1 = new System.Windows.Forms.Label();
			this.pnHowItWorks1 = new DoubleBufferedPanel();
			this.lbWelcome2 = new System.Windows.Forms.Label();
			this.lbBullet3 = new System.Windows.Forms.Label();
			this.lbHowitWorks = new System.Windows.Forms.Label();
			this.lbBullet2 = new System.Windows.Forms.Label();
			this.lbToggle2 = new System.Windows.Forms.Label();
			this.lbBullet1 = new System.Windows.Forms.Label();
			this.lbOFFMode = new System.Windows.Forms.Label();
			this.lbONMode = new System.Windows.Forms.Label();
			this.pnHowItWorks2 = new DoubleBufferedPanel();
			this.lbHowItWorks2Paragraph2 = new System.Windows.Forms.Label();
			this.lbHowItWorks2Paragraph4 = new System.Windows.Forms.Label();
			this.lbHowItWorks2Paragraph3 = new System.Windows.Forms.Label();
			this.lbCloudBasedScanning = new System.Windows.Forms.Label();
			this.lbHowToAllow = new System.Windows.Forms.Label();
			this.lbAutoAnalyzes = new System.Windows.Forms.Label();
			this.lbAutoAllow = new System.Windows.Forms.Label();
			this.lbHowItWorks2Paragraph1 = new System.Windows.Forms.Label();
			this.pnPill.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbFlag)).BeginInit();
			this.pnRedPill.SuspendLayout();
			this.pnBluePill.SuspendLayout();
			this.pnWelcome.SuspendLayout();
			this.pnHowItWorks1.SuspendLayout();
			this.pnHowItWorks2.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnPrevious
			// 
			this.btnPrevious.FlatAppearance.BorderSize = 0;
			this.btnPrevious.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnPrevious.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnPrevious.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(56)))), ((int)(((byte)(68)))));
			this.btnPrevious.Location = new System.Drawing.Point(900, 7);
			this.btnPrevious.Name = "btnPrevious";
			this.btnPrevious.Size = new System.Drawing.Size(116, 36);
			this.btnPrevious.TabIndex = 92;
			this.btnPrevious.Text = "PREVIOUS";
			this.btnPrevious.UseVisualStyleBackColor = true;
			this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
			// 
			// btnNext
			// 
			this.btnNext.FlatAppearance.BorderSize = 0;
			this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnNext.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnNext.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(56)))), ((int)(((byte)(68)))));
			this.btnNext.Location = new System.Drawing.Point(900, 7);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(116, 36);
			this.btnNext.TabIndex = 91;
			this.btnNext.Text = "NEXT";
			this.btnNext.UseVisualStyleBackColor = true;
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// pnPill
			// 
			this.pnPill.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(28)))), ((int)(((byte)(33)))));
			this.pnPill.Controls.Add(this.pbFlag);
			this.pnPill.Controls.Add(this.cbbUILanguage);
			this.pnPill.Controls.Add(this.pnRedPill);
			this.pnPill.Controls.Add(this.pnBluePill);
			this.pnPill.Controls.Add(this.lbChoose);
			this.pnPill.Location = new System.Drawing.Point(0, 0);
			this.pnPill.Name = "pnPill";
			this.pnPill.Size = new System.Drawing.Size(750, 400);
			this.pnPill.TabIndex = 93;
			this.pnPill.Visible = false;
			this.pnPill.Paint += new System.Windows.Forms.PaintEventHandler(this.cbbUILanguage_Paint);
			// 
			// pbFlag
			// 
			this.pbFlag.BackColor = System.Drawing.Color.White;
			this.pbFlag.BackgroundImage = global::CyberLock.Properties.Resources.flag_en_US;
			this.pbFlag.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.pbFlag.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbFlag.Location = new System.Drawing.Point(455, 18);
			this.pbFlag.Name = "pbFlag";
			this.pbFlag.Size = new System.Drawing.Size(45, 30);
			this.pbFlag.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pbFlag.TabIndex = 177;
			this.pbFlag.TabStop = false;
			// 
			// cbbUILanguage
			// 
			this.cbbUILanguage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(34)))), ((int)(((byte)(46)))));
			this.cbbUILanguage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbbUILanguage.Font = new System.Drawing.Font("Segoe UI Semilight", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cbbUILanguage.ForeColor = System.Drawing.Color.White;
			this.cbbUILanguage.FormattingEnabled = true;
			this.cbbUILanguage.Items.AddRange(new object[] {
									"Български (Bulgarian)",
									"中文 (Chinese)",
									"Čeština (Czech)",
									"Dansk (Danish)",
									"Nederlands (Dutch)",
									"English (United States)",
									"Eesti keel (Estonian)",
									"Suomalainen (Finnish)",
									"Français (France)",
									"Deutsch (German)",
									"Ελληνικά (Greek)",
									"Magyar nyelv (Hungarian)",
									"Italiano (Italian)",
									"日本語 (Japanese)",
									"Latvijs (Latvian)",
									"Lietuvis (Lithuanian)",
									"Polskie (Polish)",
									"Português (Portugal)",
									"Português (Brasil)",
									"Românesc (Romanian)",
									"русский (Russian)",
									"Slovenský (Slovak)",
									"Slovenska (Slovenian)",
									"Español (Spain)",
									"Svenska (Swedish)",
									"Türk (Turkish)",
									"українська (Ukraine)"});
			this.cbbUILanguage.Location = new System.Drawing.Point(250, 16);
			this.cbbUILanguage.Name = "cbbUILanguage";
			this.cbbUILanguage.Size = new System.Drawing.Size(200, 33);
			this.cbbUILanguage.TabIndex = 175;
			this.cbbUILanguage.TabStop = false;
			this.cbbUILanguage.Text = "English (United States)";
			this.cbbUILanguage.SelectedIndexChanged += new System.EventHandler(this.cbbUILanguage_SelectedIndexChanged);
			// 
			// pnRedPill
			// 
			this.pnRedPill.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(149)))), ((int)(((byte)(0)))), ((int)(((byte)(23)))));
			this.pnRedPill.Controls.Add(this.lbRedPill);
			this.pnRedPill.Controls.Add(this.btnRedPill);
			this.pnRedPill.Location = new System.Drawing.Point(0, 100);
			this.pnRedPill.Name = "pnRedPill";
			this.pnRedPill.Size = new System.Drawing.Size(375, 300);
			this.pnRedPill.TabIndex = 90;
			// 
			// lbRedPill
			// 
			this.lbRedPill.BackColor = System.Drawing.Color.Transparent;
			this.lbRedPill.Font = new System.Drawing.Font("Segoe UI Semilight", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbRedPill.ForeColor = System.Drawing.Color.White;
			this.lbRedPill.Location = new System.Drawing.Point(16, 35);
			this.lbRedPill.Name = "lbRedPill";
			this.lbRedPill.Size = new System.Drawing.Size(325, 260);
			this.lbRedPill.TabIndex = 86;
			this.lbRedPill.Text = "SCANNER_ONLY: MANUAL_SCAN_APPROVE_MALICIOUS";
			this.lbRedPill.Click += new System.EventHandler(this.lbRedPill_Click);
			this.lbRedPill.MouseEnter += new System.EventHandler(this.lbRedPill_MouseEnter);
			this.lbRedPill.MouseLeave += new System.EventHandler(this.lbRedPill_MouseLeave);
			// 
			// btnRedPill
			// 
			this.btnRedPill.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(149)))), ((int)(((byte)(0)))), ((int)(((byte)(23)))));
			this.btnRedPill.FlatAppearance.BorderSize = 0;
			this.btnRedPill.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRedPill.Font = new System.Drawing.Font("Segoe UI", 12.75F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
			this.btnRedPill.ForeColor = System.Drawing.Color.White;
			this.btnRedPill.Location = new System.Drawing.Point(0, 0);
			this.btnRedPill.Name = "btnRedPill";
			this.btnRedPill.Size = new System.Drawing.Size(375, 300);
			this.btnRedPill.TabIndex = 84;
			this.btnRedPill.TabStop = false;
			this.btnRedPill.Text = "RED PILL";
			this.btnRedPill.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.btnRedPill.UseVisualStyleBackColor = false;
			this.btnRedPill.Click += new System.EventHandler(this.btnRedPill_Click);
			this.btnRedPill.MouseEnter += new System.EventHandler(this.btnRedPill_MouseEnter);
			this.btnRedPill.MouseLeave += new System.EventHandler(this.btnRedPill_MouseLeave);
			// 
			// pnBluePill
			// 
			this.pnBluePill.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(23)))), ((int)(((byte)(46)))), ((int)(((byte)(115)))));
			this.pnBluePill.Controls.Add(this.lbBluePill);
			this.pnBluePill.Controls.Add(this.btnBluePill);
			this.pnBluePill.Location = new System.Drawing.Point(375, 100);
			this.pnBluePill.Name = "pnBluePill";
			this.pnBluePill.Size = new System.Drawing.Size(375, 300);
			this.pnBluePill.TabIndex = 89;
			// 
			// lbBluePill
			// 
			this.lbBluePill.BackColor = System.Drawing.Color.Transparent;
			this.lbBluePill.Font = new System.Drawing.Font("Segoe UI Semibold", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbBluePill.ForeColor = System.Drawing.Color.White;
			this.lbBluePill.Location = new System.Drawing.Point(16, 35);
			this.lbBluePill.Name = "lbBluePill";
			this.lbBluePill.Size = new System.Drawing.Size(325, 260);
			this.lbBluePill.TabIndex = 87;
			this.lbBluePill.Text = "AUTOPILOT_MODE: APPROVES_ONLY_CLASSIC";
			this.lbBluePill.Click += new System.EventHandler(this.lbBluePill_Click);
			this.lbBluePill.MouseEnter += new System.EventHandler(this.lbBluePill_MouseEnter);
			this.lbBluePill.MouseLeave += new System.EventHandler(this.lbBluePill_MouseLeave);
			// 
			// btnBluePill
			// 
			this.btnBluePill.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(23)))), ((int)(((byte)(46)))), ((int)(((byte)(115)))));
			this.btnBluePill.FlatAppearance.BorderSize = 0;
			this.btnBluePill.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnBluePill.Font = new System.Drawing.Font("Segoe UI", 12.75F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnBluePill.ForeColor = System.Drawing.Color.White;
			this.btnBluePill.Location = new System.Drawing.Point(0, 0);
			this.btnBluePill.Name = "btnBluePill";
			this.btnBluePill.Size = new System.Drawing.Size(375, 300);
			this.btnBluePill.TabIndex = 85;
			this.btnBluePill.TabStop = false;
			this.btnBluePill.Text = "BLUE PILL";
			this.btnBluePill.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.btnBluePill.UseVisualStyleBackColor = false;
			this.btnBluePill.Click += new System.EventHandler(this.btnBluePill_Click);
			this.btnBluePill.MouseEnter += new System.EventHandler(this.btnBluePill_MouseEnter);
			this.btnBluePill.MouseLeave += new System.EventHandler(this.btnBluePill_MouseLeave);
			// 
			// lbChoose
			// 
			this.lbChoose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(34)))), ((int)(((byte)(46)))));
			this.lbChoose.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbChoose.ForeColor = System.Drawing.Color.White;
			this.lbChoose.Location = new System.Drawing.Point(0, 60);
			this.lbChoose.Name = "lbChoose";
			this.lbChoose.Size = new System.Drawing.Size(750, 40);
			this.lbChoose.TabIndex = 88;
			this.lbChoose.Text = "CHOOSE_YOUR_PILL";
			this.lbChoose.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// pnWelcome
			// 
			this.pnWelcome.BackgroundImage = global::CyberLock.Properties.Resources.welcome;
			this.pnWelcome.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.pnWelcome.Controls.Add(this.lbWelcomeParagraph3);
			this.pnWelcome.Controls.Add(this.lbWelcomeParagraph2);
			this.pnWelcome.Controls.Add(this.lbWelcomeParagraph1);
			this.pnWelcome.Controls.Add(this.lbWelcome1);
			this.pnWelcome.Controls.Add(this.lbComputerLock);
			this.pnWelcome.Controls.Add(this.lbToggle1);
			this.pnWelcome.Location = new System.Drawing.Point(0, 0);
			this.pnWelcome.Name = "pnWelcome";
			this.pnWelcome.Size = new System.Drawing.Size(1024, 500);
			this.pnWelcome.TabIndex = 123;
			// 
			// lbWelcomeParagraph3
			// 
			this.lbWelcomeParagraph3.BackColor = System.Drawing.Color.Transparent;
			this.lbWelcomeParagraph3.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbWelcomeParagraph3.ForeColor = System.Drawing.Color.White;
			this.lbWelcomeParagraph3.Location = new System.Drawing.Point(50, 380);
			this.lbWelcomeParagraph3.Margin = new System.Windows.Forms.Padding(0);
			this.lbWelcomeParagraph3.Name = "lbWelcomeParagraph3";
			this.lbWelcomeParagraph3.Size = new System.Drawing.Size(950, 75);
			this.lbWelcomeParagraph3.TabIndex = 119;
			// 
			// lbWelcomeParagraph2
			// 
			this.lbWelcomeParagraph2.BackColor = System.Drawing.Color.Transparent;
			this.lbWelcomeParagraph2.Font = new System.Drawing.Font("Segoe UI Light", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbWelcomeParagraph2.ForeColor = System.Drawing.Color.White;
			this.lbWelcomeParagraph2.Location = new System.Drawing.Point(50, 280);
			this.lbWelcomeParagraph2.Margin = new System.Windows.Forms.Padding(0);
			this.lbWelcomeParagraph2.Name = "lbWelcomeParagraph2";
			this.lbWelcomeParagraph2.Size = new System.Drawing.Size(950, 75);
			this.lbWelcomeParagraph2.TabIndex = 118;
			// 
			// lbWelcomeParagraph1
			// 
			this.lbWelcomeParagraph1.BackColor = System.Drawing.Color.Transparent;
			this.lbWelcomeParagraph1.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbWelcomeParagraph1.ForeColor = System.Drawing.Color.White;
			this.lbWelcomeParagraph1.Location = new System.Drawing.Point(50, 180);
			this.lbWelcomeParagraph1.Margin = new System.Windows.Forms.Padding(0);
			this.lbWelcomeParagraph1.Name = "lbWelcomeParagraph1";
			this.lbWelcomeParagraph1.Size = new System.Drawing.Size(950, 75);
			this.lbWelcomeParagraph1.TabIndex = 117;
			// 
			// lbWelcome1
			// 
			this.lbWelcome1.BackColor = System.Drawing.Color.Transparent;
			this.lbWelcome1.Font = new System.Drawing.Font("Segoe UI", 32.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbWelcome1.ForeColor = System.Drawing.Color.White;
			this.lbWelcome1.Location = new System.Drawing.Point(0, 5);
			this.lbWelcome1.Margin = new System.Windows.Forms.Padding(0);
			this.lbWelcome1.Name = "lbWelcome1";
			this.lbWelcome1.Size = new System.Drawing.Size(1024, 59);
			this.lbWelcome1.TabIndex = 114;
			this.lbWelcome1.Text = "WELCOME";
			this.lbWelcome1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbComputerLock
			// 
			this.lbComputerLock.BackColor = System.Drawing.Color.Transparent;
			this.lbComputerLock.Font = new System.Drawing.Font("Segoe UI Semibold", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbComputerLock.ForeColor = System.Drawing.Color.White;
			this.lbComputerLock.Location = new System.Drawing.Point(0, 60);
			this.lbComputerLock.Margin = new System.Windows.Forms.Padding(0);
			this.lbComputerLock.Name = "lbComputerLock";
			this.lbComputerLock.Size = new System.Drawing.Size(1024, 32);
			this.lbComputerLock.TabIndex = 115;
			this.lbComputerLock.Text = "COMPUTER_LOCK_SOFTWARE";
			this.lbComputerLock.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbToggle1
			// 
			this.lbToggle1.BackColor = System.Drawing.Color.Transparent;
			this.lbToggle1.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbToggle1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(56)))), ((int)(((byte)(68)))));
			this.lbToggle1.Location = new System.Drawing.Point(0, 123);
			this.lbToggle1.Margin = new System.Windows.Forms.Padding(0);
			this.lbToggle1.Name = "lbToggle1";
			this.lbToggle1.Size = new System.Drawing.Size(1024, 32);
			this.lbToggle1.TabIndex = 116;
			this.lbToggle1.Text = "SMARTON_OR_AUTOPILOT_MODE";
			this.lbToggle1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pnHowItWorks1
			// 
			this.pnHowItWorks1.BackColor = System.Drawing.Color.Transparent;
			this.pnHowItWorks1.BackgroundImage = global::CyberLock.Properties.Resources.howitworks1;
			this.pnHowItWorks1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.pnHowItWorks1.Controls.Add(this.lbWelcome2);
			this.pnHowItWorks1.Controls.Add(this.lbBullet3);
			this.pnHowItWorks1.Controls.Add(this.lbHowitWorks);
			this.pnHowItWorks1.Controls.Add(this.lbBullet2);
			this.pnHowItWorks1.Controls.Add(this.lbToggle2);
			this.pnHowItWorks1.Controls.Add(this.lbBullet1);
			this.pnHowItWorks1.Controls.Add(this.lbOFFMode);
			this.pnHowItWorks1.Controls.Add(this.lbONMode);
			this.pnHowItWorks1.Location = new System.Drawing.Point(0, 0);
			this.pnHowItWorks1.Name = "pnHowItWorks1";
			this.pnHowItWorks1.Size = new System.Drawing.Size(1024, 500);
			this.pnHowItWorks1.TabIndex = 119;
			// 
			// lbWelcome2
			// 
			this.lbWelcome2.BackColor = System.Drawing.Color.Transparent;
			this.lbWelcome2.Font = new System.Drawing.Font("Segoe UI", 32.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbWelcome2.ForeColor = System.Drawing.Color.White;
			this.lbWelcome2.Location = new System.Drawing.Point(0, 5);
			this.lbWelcome2.Margin = new System.Windows.Forms.Padding(0);
			this.lbWelcome2.Name = "lbWelcome2";
			this.lbWelcome2.Size = new System.Drawing.Size(1024, 59);
			this.lbWelcome2.TabIndex = 111;
			this.lbWelcome2.Text = "WELCOME";
			this.lbWelcome2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbBullet3
			// 
			this.lbBullet3.BackColor = System.Drawing.Color.Transparent;
			this.lbBullet3.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbBullet3.ForeColor = System.Drawing.Color.White;
			this.lbBullet3.Location = new System.Drawing.Point(168, 466);
			this.lbBullet3.Margin = new System.Windows.Forms.Padding(0);
			this.lbBullet3.Name = "lbBullet3";
			this.lbBullet3.Size = new System.Drawing.Size(856, 21);
			this.lbBullet3.TabIndex = 118;
			this.lbBullet3.Text = "- UTILITIES_AND_COMMERCIAL";
			// 
			// lbHowitWorks
			// 
			this.lbHowitWorks.BackColor = System.Drawing.Color.Transparent;
			this.lbHowitWorks.Font = new System.Drawing.Font("Segoe UI Semibold", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbHowitWorks.ForeColor = System.Drawing.Color.White;
			this.lbHowitWorks.Location = new System.Drawing.Point(0, 60);
			this.lbHowitWorks.Margin = new System.Windows.Forms.Padding(0);
			this.lbHowitWorks.Name = "lbHowitWorks";
			this.lbHowitWorks.Size = new System.Drawing.Size(1024, 32);
			this.lbHowitWorks.TabIndex = 112;
			this.lbHowitWorks.Text = "HOW_IT_WORKS";
			this.lbHowitWorks.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbBullet2
			// 
			this.lbBullet2.BackColor = System.Drawing.Color.Transparent;
			this.lbBullet2.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbBullet2.ForeColor = System.Drawing.Color.White;
			this.lbBullet2.Location = new System.Drawing.Point(168, 438);
			this.lbBullet2.Margin = new System.Windows.Forms.Padding(0);
			this.lbBullet2.Name = "lbBullet2";
			this.lbBullet2.Size = new System.Drawing.Size(856, 21);
			this.lbBullet2.TabIndex = 117;
			this.lbBullet2.Text = "- APPROVES_ONLY_CLASSIC";
			// 
			// lbToggle2
			// 
			this.lbToggle2.BackColor = System.Drawing.Color.Transparent;
			this.lbToggle2.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbToggle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(56)))), ((int)(((byte)(68)))));
			this.lbToggle2.Location = new System.Drawing.Point(0, 123);
			this.lbToggle2.Margin = new System.Windows.Forms.Padding(0);
			this.lbToggle2.Name = "lbToggle2";
			this.lbToggle2.Size = new System.Drawing.Size(1024, 32);
			this.lbToggle2.TabIndex = 113;
			this.lbToggle2.Text = "SMARTON_OR_AUTOPILOT_MODE";
			this.lbToggle2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbBullet1
			// 
			this.lbBullet1.BackColor = System.Drawing.Color.Transparent;
			this.lbBullet1.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbBullet1.ForeColor = System.Drawing.Color.White;
			this.lbBullet1.Location = new System.Drawing.Point(168, 410);
			this.lbBullet1.Margin = new System.Windows.Forms.Padding(0);
			this.lbBullet1.Name = "lbBullet1";
			this.lbBullet1.Size = new System.Drawing.Size(856, 21);
			this.lbBullet1.TabIndex = 116;
			this.lbBullet1.Text = "- ALLOWS_OR_BLOCKS";
			// 
			// lbOFFMode
			// 
			this.lbOFFMode.BackColor = System.Drawing.Color.Transparent;
			this.lbOFFMode.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbOFFMode.ForeColor = System.Drawing.Color.White;
			this.lbOFFMode.Location = new System.Drawing.Point(168, 206);
			this.lbOFFMode.Margin = new System.Windows.Forms.Padding(0);
			this.lbOFFMode.Name = "lbOFFMode";
			this.lbOFFMode.Size = new System.Drawing.Size(778, 84);
			this.lbOFFMode.TabIndex = 114;
			// 
			// lbONMode
			// 
			this.lbONMode.BackColor = System.Drawing.Color.Transparent;
			this.lbONMode.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbONMode.ForeColor = System.Drawing.Color.White;
			this.lbONMode.Location = new System.Drawing.Point(168, 296);
			this.lbONMode.Margin = new System.Windows.Forms.Padding(0);
			this.lbONMode.Name = "lbONMode";
			this.lbONMode.Size = new System.Drawing.Size(778, 84);
			this.lbONMode.TabIndex = 115;
			// 
			// pnHowItWorks2
			// 
			this.pnHowItWorks2.BackgroundImage = global::CyberLock.Properties.Resources.howitworks2;
			this.pnHowItWorks2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.pnHowItWorks2.Controls.Add(this.lbHowItWorks2Paragraph2);
			this.pnHowItWorks2.Controls.Add(this.lbHowItWorks2Paragraph4);
			this.pnHowItWorks2.Controls.Add(this.lbHowItWorks2Paragraph3);
			this.pnHowItWorks2.Controls.Add(this.lbCloudBasedScanning);
			this.pnHowItWorks2.Controls.Add(this.lbHowToAllow);
			this.pnHowItWorks2.Controls.Add(this.lbAutoAnalyzes);
			this.pnHowItWorks2.Controls.Add(this.lbAutoAllow);
			this.pnHowItWorks2.Controls.Add(this.lbHowItWorks2Paragraph1);
			this.pnHowItWorks2.Location = new System.Drawing.Point(0, 0);
			this.pnHowItWorks2.Name = "pnHowItWorks2";
			this.pnHowItWorks2.Size = new System.Drawing.Size(1024, 500);
			this.pnHowItWorks2.TabIndex = 119;
			// 
			// lbHowItWorks2Paragraph2
			// 
			this.lbHowItWorks2Paragraph2.BackColor = System.Drawing.Color.Transparent;
			this.lbHowItWorks2Paragraph2.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbHowItWorks2Paragraph2.ForeColor = System.Drawing.Color.White;
			this.lbHowItWorks2Paragraph2.Location = new System.Drawing.Point(412, 214);
			this.lbHowItWorks2Paragraph2.Margin = new System.Windows.Forms.Padding(0);
			this.lbHowItWorks2Paragraph2.Name = "lbHowItWorks2Paragraph2";
			this.lbHowItWorks2Paragraph2.Size = new System.Drawing.Size(600, 21);
			this.lbHowItWorks2Paragraph2.TabIndex = 122;
			this.lbHowItWorks2Paragraph2.Text = "CLOUD_BASED_SCANNING";
			// 
			// lbHowItWorks2Paragraph4
			// 
			this.lbHowItWorks2Paragraph4.BackColor = System.Drawing.Color.Transparent;
			this.lbHowItWorks2Paragraph4.Font = new System.Drawing.Font("Segoe UI Light", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbHowItWorks2Paragraph4.ForeColor = System.Drawing.Color.White;
			this.lbHowItWorks2Paragraph4.Location = new System.Drawing.Point(412, 460);
			this.lbHowItWorks2Paragraph4.Margin = new System.Windows.Forms.Padding(0);
			this.lbHowItWorks2Paragraph4.Name = "lbHowItWorks2Paragraph4";
			this.lbHowItWorks2Paragraph4.Size = new System.Drawing.Size(600, 21);
			this.lbHowItWorks2Paragraph4.TabIndex = 121;
			this.lbHowItWorks2Paragraph4.Text = "MINIMUM_USER_INTERVENTION";
			// 
			// lbHowItWorks2Paragraph3
			// 
			this.lbHowItWorks2Paragraph3.BackColor = System.Drawing.Color.Transparent;
			this.lbHowItWorks2Paragraph3.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbHowItWorks2Paragraph3.ForeColor = System.Drawing.Color.White;
			this.lbHowItWorks2Paragraph3.Location = new System.Drawing.Point(412, 384);
			this.lbHowItWorks2Paragraph3.Margin = new System.Windows.Forms.Padding(0);
			this.lbHowItWorks2Paragraph3.Name = "lbHowItWorks2Paragraph3";
			this.lbHowItWorks2Paragraph3.Size = new System.Drawing.Size(600, 63);
			this.lbHowItWorks2Paragraph3.TabIndex = 120;
			this.lbHowItWorks2Paragraph3.Text = "AUTOMATICALLY_REVIEWS_PLEASE_WAIT";
			// 
			// lbCloudBasedScanning
			// 
			this.lbCloudBasedScanning.BackColor = System.Drawing.Color.Transparent;
			this.lbCloudBasedScanning.Font = new System.Drawing.Font("Segoe UI Semibold", 17.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbCloudBasedScanning.ForeColor = System.Drawing.Color.White;
			this.lbCloudBasedScanning.Location = new System.Drawing.Point(0, 256);
			this.lbCloudBasedScanning.Margin = new System.Windows.Forms.Padding(0);
			this.lbCloudBasedScanning.Name = "lbCloudBasedScanning";
			this.lbCloudBasedScanning.Size = new System.Drawing.Size(1024, 32);
			this.lbCloudBasedScanning.TabIndex = 119;
			this.lbCloudBasedScanning.Text = "CLOUD_BASED_SCANNING";
			this.lbCloudBasedScanning.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbHowToAllow
			// 
			this.lbHowToAllow.BackColor = System.Drawing.Color.Transparent;
			this.lbHowToAllow.Font = new System.Drawing.Font("Segoe UI Light", 17.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbHowToAllow.ForeColor = System.Drawing.Color.White;
			this.lbHowToAllow.Location = new System.Drawing.Point(0, 10);
			this.lbHowToAllow.Margin = new System.Windows.Forms.Padding(0);
			this.lbHowToAllow.Name = "lbHowToAllow";
			this.lbHowToAllow.Size = new System.Drawing.Size(1024, 32);
			this.lbHowToAllow.TabIndex = 118;
			this.lbHowToAllow.Text = "AUTOMATIC_REPUTATION";
			this.lbHowToAllow.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbAutoAnalyzes
			// 
			this.lbAutoAnalyzes.BackColor = System.Drawing.Color.Transparent;
			this.lbAutoAnalyzes.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbAutoAnalyzes.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(56)))), ((int)(((byte)(68)))));
			this.lbAutoAnalyzes.Location = new System.Drawing.Point(0, 320);
			this.lbAutoAnalyzes.Margin = new System.Windows.Forms.Padding(0);
			this.lbAutoAnalyzes.Name = "lbAutoAnalyzes";
			this.lbAutoAnalyzes.Size = new System.Drawing.Size(1024, 32);
			this.lbAutoAnalyzes.TabIndex = 117;
			this.lbAutoAnalyzes.Text = "AUTOMATICALLY_ANALYZES";
			this.lbAutoAnalyzes.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbAutoAllow
			// 
			this.lbAutoAllow.BackColor = System.Drawing.Color.Transparent;
			this.lbAutoAllow.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbAutoAllow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(56)))), ((int)(((byte)(68)))));
			this.lbAutoAllow.Location = new System.Drawing.Point(0, 73);
			this.lbAutoAllow.Margin = new System.Windows.Forms.Padding(0);
			this.lbAutoAllow.Name = "lbAutoAllow";
			this.lbAutoAllow.Size = new System.Drawing.Size(1024, 32);
			this.lbAutoAllow.TabIndex = 115;
			this.lbAutoAllow.Text = "AUTOMATIC_REPUTATION";
			this.lbAutoAllow.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbHowItWorks2Paragraph1
			// 
			this.lbHowItWorks2Paragraph1.BackColor = System.Drawing.Color.Transparent;
			this.lbHowItWorks2Paragraph1.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbHowItWorks2Paragraph1.ForeColor = System.Drawing.Color.White;
			this.lbHowItWorks2Paragraph1.Location = new System.Drawing.Point(412, 138);
			this.lbHowItWorks2Paragraph1.Margin = new System.Windows.Forms.Padding(0);
			this.lbHowItWorks2Paragraph1.Name = "lbHowItWorks2Paragraph1";
			this.lbHowItWorks2Paragraph1.Size = new System.Drawing.Size(600, 63);
			this.lbHowItWorks2Paragraph1.TabIndex = 116;
			// 
			// HowItWorks
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.ClientSize = new System.Drawing.Size(1024, 500);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.btnPrevious);
			this.Controls.Add(this.pnPill);
			this.Controls.Add(this.pnWelcome);
			this.Controls.Add(this.pnHowItWorks1);
			this.Controls.Add(this.pnHowItWorks2);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HowItWorks";
			this.Opacity = 0;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "HOW_IT_WORKS";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HowItWorks_FormClosing);
			this.Load += new System.EventHandler(this.HowItWorks_Load);
			this.Shown += new System.EventHandler(this.HowItWorks_Shown);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.HowItWorks_Paint);
			this.pnPill.ResumeLayout(false);
			this.pnPill.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbFlag)).EndInit();
			this.pnRedPill.ResumeLayout(false);
			this.pnBluePill.ResumeLayout(false);
			this.pnWelcome.ResumeLayout(false);
			this.pnHowItWorks1.ResumeLayout(false);
			this.pnHowItWorks2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		
		/// <summary>
		/// Previous and Next share location (900, 7) and size 116x36. Which one shows depends only
		/// on which was brought to the front last.
		/// </summary>
		internal Button btnPrevious;
		internal Button btnNext;
		internal Button btnRedPill;
		internal Button btnBluePill;
		internal Label lbRedPill;
		/// <summary>
		/// Holds the flag, the language combo and the two pill panels. It is made visible only on
		/// the welcome path in Load and hidden again by either pill choice.
		/// </summary>
		internal DoubleBufferedPanel pnPill;
		internal DoubleBufferedPanel pnRedPill;
		internal DoubleBufferedPanel pnBluePill;
		internal Label lbBluePill;
		internal Label lbChoose;
		internal PictureBox pbFlag;
		/// <summary>
		/// Its item order is the index contract used by cbbUILanguage_SelectedIndexChanged.
		/// </summary>
		internal ComboBox cbbUILanguage;
		internal Label lbWelcome2;
		internal Label lbHowitWorks;
		internal Label lbToggle2;
		internal Label lbOFFMode;
		internal Label lbONMode;
		internal Label lbBullet1;
		internal Label lbBullet2;
		internal Label lbBullet3;
		/// <summary>
		/// pnWelcome, pnHowItWorks1 and pnHowItWorks2 are all 1024x500 at the origin. The page
		/// shown is whichever was brought to the front last.
		/// </summary>
		internal DoubleBufferedPanel pnHowItWorks1;
		internal DoubleBufferedPanel pnHowItWorks2;
		internal Label lbHowItWorks2Paragraph2;
		internal Label lbHowItWorks2Paragraph4;
		internal Label lbHowItWorks2Paragraph3;
		internal Label lbCloudBasedScanning;
		internal Label lbHowToAllow;
		internal Label lbAutoAnalyzes;
		internal Label lbAutoAllow;
		internal Label lbHowItWorks2Paragraph1;
		internal DoubleBufferedPanel pnWelcome;
		internal Label lbWelcome1;
		internal Label lbComputerLock;
		internal Label lbToggle1;
		/// <summary>
		/// localize sets its text, and BeASheep replaces it after a red pill choice.
		/// </summary>
		internal Label lbWelcomeParagraph3;
		internal Label lbWelcomeParagraph2;
		internal Label lbWelcomeParagraph1;
		#endregion
	}
}
