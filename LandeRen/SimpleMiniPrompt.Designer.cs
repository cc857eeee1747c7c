using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace CyberLock
{
	internal partial class SimpleMiniPrompt : Form
	{
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(SimpleMiniPrompt));
			lbAutoCloseMiniPrompt = new System.Windows.Forms.Label();
			lbMessage = new System.Windows.Forms.Label();
			fadeTimer = new System.Windows.Forms.Timer(components);
			lbAllow = new System.Windows.Forms.Label();
			lbMoreInfo = new System.Windows.Forms.Label();
			btnClose = new System.Windows.Forms.Button();
			pbBlockedItemIcon = new System.Windows.Forms.PictureBox();
			lbBlockedItem = new System.Windows.Forms.Label();
			lbProcessPath = new System.Windows.Forms.Label();
			lbProcessHash = new System.Windows.Forms.Label();
			lbFileSize = new System.Windows.Forms.Label();
			lbPublisher = new System.Windows.Forms.Label();
			lbDigitalSignatureVerified = new System.Windows.Forms.Label();
			lbParentProcess = new System.Windows.Forms.Label();
			lbParentProcessPath = new System.Windows.Forms.Label();
			lbCommandLine = new System.Windows.Forms.Label();
			lbProcessHashInfo = new System.Windows.Forms.Label();
			pnlDetails = new System.Windows.Forms.Panel();
			lbDigitalSignatureVerifiedInfo = new System.Windows.Forms.Label();
			lbPublisherInfo = new System.Windows.Forms.Label();
			lbAnalyzing = new System.Windows.Forms.Label();
			lbParentProcessPathInfo = new System.Windows.Forms.Label();
			lbProcessPathInfo = new System.Windows.Forms.Label();
			lbRuleID = new System.Windows.Forms.Label();
			lbMalwareType = new System.Windows.Forms.Label();
			lbQuarantine = new System.Windows.Forms.Label();
			pbSandbox = new System.Windows.Forms.PictureBox();
			countdownTimer = new System.Windows.Forms.Timer(components);
			pbLogo = new System.Windows.Forms.PictureBox();
			btnMaximize = new System.Windows.Forms.Button();
			pbLogoSmall = new System.Windows.Forms.PictureBox();
			rtbDetails = new System.Windows.Forms.RichTextBox();
			pnlText = new System.Windows.Forms.Panel();
			btnThumbsDown = new System.Windows.Forms.Button();
			btnThumbsUp = new System.Windows.Forms.Button();
			btnCopy = new System.Windows.Forms.Button();
			lbBlock = new System.Windows.Forms.Label();
			lbVerdict = new System.Windows.Forms.Label();
			lbMalwareName = new System.Windows.Forms.Label();
			lbRecommended = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(pbBlockedItemIcon)).BeginInit();
			pnlDetails.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(pbSandbox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(pbLogo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(pbLogoSmall)).BeginInit();
			pnlText.SuspendLayout();
			SuspendLayout();
			// 
			// lbAutoCloseMiniPrompt
			// 
			lbAutoCloseMiniPrompt.AutoSize = true;
			lbAutoCloseMiniPrompt.BackColor = System.Drawing.Color.Transparent;
			lbAutoCloseMiniPrompt.Font = new System.Drawing.Font(df.cfj("\u0009", 1), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lbAutoCloseMiniPrompt.ForeColor = System.Drawing.Color.White;
			lbAutoCloseMiniPrompt.Location = new System.Drawing.Point(5, 80);
			lbAutoCloseMiniPrompt.Name = df.cfj("\u0009", 3);
			lbAutoCloseMiniPrompt.Size = new System.Drawing.Size(88, 17);
			lbAutoCloseMiniPrompt.TabIndex = 50;
			lbAutoCloseMiniPrompt.Text = df.cfj("\u0009", 1);
			lbAutoCloseMiniPrompt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			lbAutoCloseMiniPrompt.Visible = false;
			lbAutoCloseMiniPrompt.Click += new System.EventHandler(lbAutoCloseMiniPrompt_Click);
			lbAutoCloseMiniPrompt.MouseEnter += new System.EventHandler(Footer_MouseEnter);
			lbAutoCloseMiniPrompt.MouseLeave += new System.EventHandler(Footer_MouseLeave);
			// 
			// lbMessage
			// 
			lbMessage.AutoEllipsis = true;
			lbMessage.AutoSize = true;
			lbMessage.BackColor = System.Drawing.Color.Transparent;
			lbMessage.Font = new System.Drawing.Font(df.cfj("\u0009", 0), 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lbMessage.ForeColor = System.Drawing.Color.White;
			lbMessage.Location = new System.Drawing.Point(370, 10);
			lbMessage.Margin = new System.Windows.Forms.Padding(0);
			lbMessage.Name = df.cfj("\u0009", 0);
			lbMessage.Size = new System.Drawing.Size(161, 20);
			lbMessage.TabIndex = 49;
			lbMessage.Text = df.cfj("\u0009", 6);
			lbMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			lbMessage.MouseEnter += new System.EventHandler(lbMessage_MouseEnter);
			lbMessage.MouseLeave += new System.EventHandler(lbMessage_MouseLeave);
			// 
			// fadeTimer
			// 
			fadeTimer.Tick += new System.EventHandler(tmrClosing_Tick);
			// 
			// lbAllow
			// 
			lbAllow.AutoSize = true;
			lbAllow.BackColor = System.Drawing.Color.Transparent;
			lbAllow.Font = new System.Drawing.Font(df.cfj("\u0009", 6), 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lbAllow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(85)))), ((int)(((byte)(105)))));
			lbAllow.Location = new System.Drawing.Point(348, 64);
			lbAllow.Margin = new System.Windows.Forms.Padding(0);
			lbAllow.Name = df.cfj("\u0009", 1);
			lbAllow.Size = new System.Drawing.Size(60, 25);
			lbAllow.TabIndex = 51;
			lbAllow.Text = df.cfj("\u0009", 7);
			lbAllow.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			lbAllow.Visible = false;
			lbAllow.Click += new System.EventHandler(lbAllow_Click);
			lbAllow.MouseEnter += new System.EventHandler(Allow_MouseEnter);
			lbAllow.MouseLeave += new System.EventHandler(Allow_MouseLeave);
			// 
			// lbMoreInfo
			// 
			lbMoreInfo.BackColor = System.Drawing.Color.Transparent;
			lbMoreInfo.Font = new System.Drawing.Font(df.cfj("\u0009", 6), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lbMoreInfo.ForeColor = System.Drawing.Color.White;
			lbMoreInfo.Location = new System.Drawing.Point(746, 80);
			lbMoreInfo.Margin = new System.Windows.Forms.Padding(0);
			lbMoreInfo.Name = df.cfj("\u0009", 4);
			lbMoreInfo.Size = new System.Drawing.Size(150, 17);
			lbMoreInfo.TabIndex = 52;
			lbMoreInfo.Text = df.cfj("\u0009", 8);
			lbMoreInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			lbMoreInfo.Click += new System.EventHandler(MoreOptions_Click);
			lbMoreInfo.MouseEnter += new System.EventHandler(MoreInfo_MouseEnter);
			lbMoreInfo.MouseLeave += new System.EventHandler(MoreInfo_MouseLeave);
			// 
			// btnClose
			// 
			btnClose.BackColor = System.Drawing.Color.Transparent;
			btnClose.FlatAppearance.BorderSize = 0;
			btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnClose.Image = global::CyberLock.Properties.Resources.closelight;
			btnClose.Location = new System.Drawing.Point(876, 6);
			btnClose.Name = df.cfj("\u0009", 5);
			btnClose.Size = new System.Drawing.Size(16, 16);
			btnClose.TabIndex = 53;
			btnClose.TabStop = false;
			btnClose.UseVisualStyleBackColor = false;
			btnClose.Click += new System.EventHandler(Dismiss_Click);
			btnClose.MouseEnter += new System.EventHandler(CloseButton_MouseEnter);
			btnClose.MouseLeave += new System.EventHandler(CloseButton_MouseLeave);
			// 
			// pbBlockedItemIcon
			// 
			pbBlockedItemIcon.Location = new System.Drawing.Point(395, 40);
			pbBlockedItemIcon.Name = df.cfj("\u0009", 5);
			pbBlockedItemIcon.Size = new System.Drawing.Size(16, 16);
			pbBlockedItemIcon.TabIndex = 54;
			pbBlockedItemIcon.TabStop = false;
			pbBlockedItemIcon.MouseEnter += new System.EventHandler(pbBlockedItemIcon_MouseEnter);
			pbBlockedItemIcon.MouseLeave += new System.EventHandler(pbBlockedItemIcon_MouseLeave);
			// 
			// lbBlockedItem
			// 
			lbBlockedItem.AutoEllipsis = true;
			lbBlockedItem.AutoSize = true;
			lbBlockedItem.BackColor = System.Drawing.Color.Transparent;
			lbBlockedItem.Font = new System.Drawing.Font(df.cfj("\u0009", 3), 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lbBlockedItem.ForeColor = System.Drawing.Color.White;
			lbBlockedItem.Location = new System.Drawing.Point(414, 38);
			lbBlockedItem.Margin = new System.Windows.Forms.Padding(0);
			lbBlockedItem.MaximumSize = new System.Drawing.Size(571, 0);
			lbBlockedItem.Name = df.cfj("\u0009", 3);
			lbBlockedItem.Size = new System.Drawing.Size(96, 20);
			lbBlockedItem.TabIndex = 55;
			lbBlockedItem.Text = df.cfj("\u0009", 0);
			lbBlockedItem.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			lbBlockedItem.Click += new System.EventHandler(BlockedItem_Click);
			lbBlockedItem.MouseEnter += new System.EventHandler(BlockedItem_MouseEnter);
			lbBlockedItem.MouseLeave += new System.EventHandler(BlockedItem_MouseLeave);
			// 
			// lbProcessPath
			// 
			lbProcessPath.AutoEllipsis = true;
			lbProcessPath.AutoSize = true;
			lbProcessPath.BackColor = System.Drawing.Color.Transparent;
			lbProcessPath.Font = new System.Drawing.Font(df.cfj("\u0009", 5), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lbProcessPath.ForeColor = System.Drawing.Color.White;
			lbProcessPath.Location = new System.Drawing.Point(10, 10);
			lbProcessPath.Margin = new System.Windows.Forms.Padding(0);
			lbProcessPath.MaximumSize = new System.Drawing.Size(880, 17);
			lbProcessPath.Name = df.cfj("\u0009", 5);
			lbProcessPath.Size = new System.Drawing.Size(86, 17);
			lbProcessPath.TabIndex = 56;
			lbProcessPath.Text = df.cfj("\u0009", 8);
			lbProcessPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			lbProcessPath.MouseEnter += new System.EventHandler(lbProcessPath_MouseEnter);
			lbProcessPath.MouseLeave += new System.EventHandler(lbProcessPath_MouseLeave);
			// 
			// lbProcessHash
			// 
			lbProcessHash.AutoEllipsis = true;
			lbProcessHash.AutoSize = true;
			lbProcessHash.BackColor = System.Drawing.Color.Transparent;
			lbProcessHash.Font = new System.Drawing.Font(df.cfj("\u0009", 3), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lbProcessHash.ForeColor = System.Drawing.Color.White;
			lbProcessHash.Location = new System.Drawing.Point(10, 35);
			lbProcessHash.Margin = new System.Windows.Forms.Padding(0);
			lbProcessHash.MaximumSize = new System.Drawing.Size(880, 17);
			lbProcessHash.Name = df.cfj("\u0009", 8);
			lbProcessHash.Size = new System.Drawing.Size(87, 17);
			lbProcessHash.TabIndex = 57;
			lbProcessHash.Text = df.cfj("\u0009", 0);
			lbProcessHash.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			lbProcessHash.MouseEnter += new System.EventHandler(lbProcessHash_MouseEnter);
			lbProcessHash.MouseLeave += new System.EventHandler(lbProcessHash_MouseLeave);
			// 
			// lbFileSize
			// 
			lbFileSize.AutoEllipsis = true;
			lbFileSize.AutoSize = true;
			lbFileSize.BackColor = System.Drawing.Color.Transparent;
			lbFileSize.Font = new System.Drawing.Font(df.cfj("\u0009", 1), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lbFileSize.ForeColor = System.Drawing.Color.White;
			lbFileSize.Location = new System.Drawing.Point(10, 85);
			lbFileSize.Margin = new System.Windows.Forms.Padding(0);
			lbFileSize.MaximumSize = new System.Drawing.Size(880, 17);
			lbFileSize.Name = df.cfj("\u0009", 3);
			lbFileSize.Size = new System.Drawing.Size(56, 17);
			lbFileSize.TabIndex = 58;
			lbFileSize.Text = df.cfj("\u0009", 3);
			lbFileSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			lbFileSize.MouseEnter += new System.EventHandler(lbFileSize_MouseEnter);
			lbFileSize.MouseLeave += new System.EventHandler(lbFileSize_MouseLeave);
			// 
			// lbPublisher
			// 
			lbPublisher.AutoEllipsis = true;
			lbPublisher.AutoSize = true;
			lbPublisher.BackColor = System.Drawing.Color.Transparent;
			lbPublisher.Font = new System.Drawing.Font(df.cfj("\u0009", 5), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lbPublisher.ForeColor = System.Drawing.Color.White;
			lbPublisher.Location = new System.Drawing.Point(10, 160);
			lbPublisher.Margin = new System.Windows.Forms.Padding(0);
			lbPublisher.MaximumSize = new System.Drawing.Size(880, 17);
			lbPublisher.Name = df.cfj("\u0009", 5);
			lbPublisher.Size = new System.Drawing.Size(64, 17);
			lbPublisher.TabIndex = 59;
			lbPublisher.Text = df.cfj("\u0009", 8);
			lbPublisher.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			lbPublisher.MouseEnter += new System.EventHandler(lbPublisher_MouseEnter);
			lbPublisher.MouseLeave += new System.EventHandler(lbPublisher_MouseLeave);
			// 
			// lbDigitalSignatureVerified
			// 
			lbDigitalSignatureVerified.AutoEllipsis = true;
			lbDigitalSignatureVerified.AutoSize = true;
			lbDigitalSignatureVerified.BackColor = System.Drawing.Color.Transparent;
			lbDigitalSignatureVerified.Font = new System.Drawing.Font(df.cfj("\u0009", 3), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lbDigitalSignatureVerified.ForeColor = System.Drawing.Color.White;
			lbDigitalSignatureVerified.Location = new System.Drawing.Point(10, 185);
			lbDigitalSignatureVerified.Margin = new System.Windows.Forms.Padding(0);
			lbDigitalSignatureVerified.MaximumSize = new System.Drawing.Size(880, 17);
			lbDigitalSignatureVerified.Name = df.cfj("\u0009", 4);
			lbDigitalSignatureVerified.Size = new System.Drawing.Size(153, 17);
			lbDigitalSignatureVerified.TabIndex = 60;
			lbDigitalSignatureVerified.Text = df.cfj("\u0009", 3);
			lbDigitalSignatureVerified.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			lbDigitalSignatureVerified.MouseEnter += new System.EventHandler(lbDigitalSignatureVerified_MouseEnter);
			lbDigitalSignatureVerified.MouseLeave += new System.EventHandler(lbDigitalSignatureVerified_MouseLeave);
			// 
			// lbParentProcess
			// 
			lbParentProcess.AutoEllipsis = true;
			lbParentProcess.AutoSize = true;
			lbParentProcess.BackColor = System.Drawing.Color.Transparent;
			lbParentProcess.Font = new System.Drawing.Font(df.cfj("\u0009", 8), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lbParentProcess.ForeColor = System.Drawing.Color.White;
			lbParentProcess.Location = new System.Drawing.Point(10, 110);
			lbParentProcess.Margin = new System.Windows.Forms.Padding(0);
			lbParentProcess.MaximumSize = new System.Drawing.Size(880, 17);
			lbParentProcess.Name = df.cfj("\u0009", 1);
			lbParentProcess.Size = new System.Drawing.Size(98, 17);
			lbParentProcess.TabIndex = 61;
			lbParentProcess.Text = df.cfj("\u0009", 6);
			lbParentProcess.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			lbParentProcess.MouseEnter += new System.EventHandler(lbParentProcess_MouseEnter);
			lbParentProcess.MouseLeave += new System.EventHandler(lbParentProcess_MouseLeave);
			// 
			// lbParentProcessPath
			// 
			lbParentProcessPath.AutoEllipsis = true;
			lbParentProcessPath.AutoSize = true;
			lbParentProcessPath.BackColor = System.Drawing.Color.Transparent;
			lbParentProcessPath.Font = new System.Drawing.Font(df.cfj("\u0009", 0), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lbParentProcessPath.ForeColor = System.Drawing.Color.White;
			lbParentProcessPath.Location = new System.Drawing.Point(10, 135);
			lbParentProcessPath.Margin = new System.Windows.Forms.Padding(0);
			lbParentProcessPath.MaximumSize = new System.Drawing.Size(880, 17);
			lbParentProcessPath.Name = df.cfj("\u0009", 3);
			lbParentProcessPath.Size = new System.Drawing.Size(128, 17);
			lbParentProcessPath.TabIndex = 62;
			lbParentProcessPath.Text = df.cfj("\u0009", 5);
			lbParentProcessPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			lbParentProcessPath.MouseEnter += new System.EventHandler(lbParentProcessPath_MouseEnter);
			lbParentProcessPath.MouseLeave += new System.EventHandler(lbParentProcessPath_MouseLeave);
			// 
			// lbCommandLine
			// 
			lbCommandLine.AutoEllipsis = true;
			lbCommandLine.AutoSize = true;
			lbCommandLine.BackColor = System.Drawing.Color.Transparent;
			lbCommandLine.Font = new System.Drawing.Font(df.cfj("\u0009", 6), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lbCommandLine.ForeColor = System.Drawing.Color.White;
			lbCommandLine.Location = new System.Drawing.Point(10, 60);
			lbCommandLine.Margin = new System.Windows.Forms.Padding(0);
			lbCommandLine.MaximumSize = new System.Drawing.Size(880, 17);
			lbCommandLine.Name = df.cfj("\u0009", 8);
			lbCommandLine.Size = new System.Drawing.Size(95, 17);
			lbCommandLine.TabIndex = 63;
			lbCommandLine.Text = df.cfj("\u0009", 7);
			lbCommandLine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			lbCommandLine.MouseEnter += new System.EventHandler(DetailArea10_MouseEnter);
			lbCommandLine.MouseLeave += new System.EventHandler(DetailArea10_MouseLeave);
			// 
			// lbProcessHashInfo
			// 
			lbProcessHashInfo.AutoEllipsis = true;
			lbProcessHashInfo.AutoSize = true;
			lbProcessHashInfo.BackColor = System.Drawing.Color.Transparent;
			lbProcessHashInfo.Font = new System.Drawing.Font(df.cfj("\u0009", 3), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lbProcessHashInfo.ForeColor = System.Drawing.Color.White;
			lbProcessHashInfo.Location = new System.Drawing.Point(97, 35);
			lbProcessHashInfo.Margin = new System.Windows.Forms.Padding(0);
			lbProcessHashInfo.Name = df.cfj("\u0009", 7);
			lbProcessHashInfo.Size = new System.Drawing.Size(38, 17);
			lbProcessHashInfo.TabIndex = 64;
			lbProcessHashInfo.Text = df.cfj("\u0009", 2);
			lbProcessHashInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			lbProcessHashInfo.Click += new System.EventHandler(ProcessHashInfo_Click);
			lbProcessHashInfo.MouseEnter += new System.EventHandler(ProcessHashInfo_MouseEnter);
			lbProcessHashInfo.MouseLeave += new System.EventHandler(ProcessHashInfo_MouseLeave);
			// 
			// pnlDetails
			// 
			pnlDetails.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(34)))), ((int)(((byte)(46)))));
			pnlDetails.Controls.Add(lbDigitalSignatureVerifiedInfo);
			pnlDetails.Controls.Add(lbPublisherInfo);
			pnlDetails.Controls.Add(lbAnalyzing);
			pnlDetails.Controls.Add(lbParentProcessPathInfo);
			pnlDetails.Controls.Add(lbProcessPathInfo);
			pnlDetails.Controls.Add(lbDigitalSignatureVerified);
			pnlDetails.Controls.Add(lbPublisher);
			pnlDetails.Controls.Add(lbParentProcessPath);
			pnlDetails.Controls.Add(lbParentProcess);
			pnlDetails.Controls.Add(lbFileSize);
			pnlDetails.Controls.Add(lbCommandLine);
			pnlDetails.Controls.Add(lbProcessHashInfo);
			pnlDetails.Controls.Add(lbProcessHash);
			pnlDetails.Controls.Add(lbProcessPath);
			pnlDetails.Controls.Add(lbRuleID);
			pnlDetails.Controls.Add(lbMalwareType);
			pnlDetails.Location = new System.Drawing.Point(1, 105);
			pnlDetails.Name = df.cfj("\u0009", 8);
			pnlDetails.Size = new System.Drawing.Size(898, 264);
			pnlDetails.TabIndex = 66;
			pnlDetails.MouseEnter += new System.EventHandler(Content_MouseEnter);
			pnlDetails.MouseLeave += new System.EventHandler(Content_MouseLeave);
			// 
			// lbDigitalSignatureVerifiedInfo
			// 
			lbDigitalSignatureVerifiedInfo.AutoEllipsis = true;
			lbDigitalSignatureVerifiedInfo.AutoSize = true;
			lbDigitalSignatureVerifiedInfo.BackColor = System.Drawing.Color.Transparent;
			lbDigitalSignatureVerifiedInfo.Font = new System.Drawing.Font(df.cfj("\u0009", 4), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lbDigitalSignatureVerifiedInfo.ForeColor = System.Drawing.Color.White;
			lbDigitalSignatureVerifiedInfo.Location = new System.Drawing.Point(163, 185);
			lbDigitalSignatureVerifiedInfo.Margin = new System.Windows.Forms.Padding(0);
			lbDigitalSignatureVerifiedInfo.Name = df.cfj("\u0009", 1);
			lbDigitalSignatureVerifiedInfo.Size = new System.Drawing.Size(38, 17);
			lbDigitalSignatureVerifiedInfo.TabIndex = 219;
			lbDigitalSignatureVerifiedInfo.Text = df.cfj("\u0009", 6);
			lbDigitalSignatureVerifiedInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbPublisherInfo
			// 
			lbPublisherInfo.AutoEllipsis = true;
			lbPublisherInfo.AutoSize = true;
			lbPublisherInfo.BackColor = System.Drawing.Color.Transparent;
			lbPublisherInfo.Font = new System.Drawing.Font(df.cfj("\u0009", 7), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lbPublisherInfo.ForeColor = System.Drawing.Color.White;
			lbPublisherInfo.Location = new System.Drawing.Point(74, 160);
			lbPublisherInfo.Margin = new System.Windows.Forms.Padding(0);
			lbPublisherInfo.Name = df.cfj("\u0009", 5);
			lbPublisherInfo.Size = new System.Drawing.Size(38, 17);
			lbPublisherInfo.TabIndex = 218;
			lbPublisherInfo.Text = df.cfj("\u0009", 2);
			lbPublisherInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbAnalyzing
			// 
			lbAnalyzing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			lbAnalyzing.BackColor = System.Drawing.Color.Transparent;
			lbAnalyzing.Font = new System.Drawing.Font(df.cfj("\u0009", 7), 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lbAnalyzing.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(255)))), ((int)(((byte)(222)))));
			lbAnalyzing.Location = new System.Drawing.Point(692, 6);
			lbAnalyzing.Margin = new System.Windows.Forms.Padding(0);
			lbAnalyzing.Name = df.cfj("\u0009", 6);
			lbAnalyzing.Size = new System.Drawing.Size(200, 32);
			lbAnalyzing.TabIndex = 69;
			lbAnalyzing.Text = df.cfj("\u0009", 8);
			lbAnalyzing.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbParentProcessPathInfo
			// 
			lbParentProcessPathInfo.AutoEllipsis = true;
			lbParentProcessPathInfo.AutoSize = true;
			lbParentProcessPathInfo.BackColor = System.Drawing.Color.Transparent;
			lbParentProcessPathInfo.Font = new System.Drawing.Font(df.cfj("\u0009", 1), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lbParentProcessPathInfo.ForeColor = System.Drawing.Color.White;
			lbParentProcessPathInfo.Location = new System.Drawing.Point(138, 135);
			lbParentProcessPathInfo.Margin = new System.Windows.Forms.Padding(0);
			lbParentProcessPathInfo.Name = df.cfj("\u0009", 1);
			lbParentProcessPathInfo.Size = new System.Drawing.Size(38, 17);
			lbParentProcessPathInfo.TabIndex = 68;
			lbParentProcessPathInfo.Text = df.cfj("\u0009", 2);
			lbParentProcessPathInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			lbParentProcessPathInfo.Click += new System.EventHandler(ParentProcessPathInfo_Click);
			lbParentProcessPathInfo.MouseEnter += new System.EventHandler(ParentProcessPathInfo_MouseEnter);
			lbParentProcessPathInfo.MouseLeave += new System.EventHandler(ParentProcessPathInfo_MouseLeave);
			// 
			// lbProcessPathInfo
			// 
			lbProcessPathInfo.AutoEllipsis = true;
			lbProcessPathInfo.AutoSize = true;
			lbProcessPathInfo.BackColor = System.Drawing.Color.Transparent;
			lbProcessPathInfo.Font = new System.Drawing.Font(df.cfj("\u0009", 0), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lbProcessPathInfo.ForeColor = System.Drawing.Color.White;
			lbProcessPathInfo.Location = new System.Drawing.Point(96, 10);
			lbProcessPathInfo.Margin = new System.Windows.Forms.Padding(0);
			lbProcessPathInfo.Name = df.cfj("\u0009", 6);
			lbProcessPathInfo.Size = new System.Drawing.Size(38, 17);
			lbProcessPathInfo.TabIndex = 67;
			lbProcessPathInfo.Text = df.cfj("\u0009", 6);
			lbProcessPathInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			lbProcessPathInfo.Click += new System.EventHandler(ProcessPathInfo_Click);
			lbProcessPathInfo.MouseEnter += new System.EventHandler(ProcessPathInfo_MouseEnter);
			lbProcessPathInfo.MouseLeave += new System.EventHandler(ProcessPathInfo_MouseLeave);
			// 
			// lbRuleID
			// 
			lbRuleID.BackColor = System.Drawing.Color.Transparent;
			lbRuleID.Font = new System.Drawing.Font(df.cfj("\u0009", 0), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lbRuleID.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(121)))), ((int)(((byte)(138)))));
			lbRuleID.Location = new System.Drawing.Point(811, 235);
			lbRuleID.Name = df.cfj("\u0009", 1);
			lbRuleID.Size = new System.Drawing.Size(77, 17);
			lbRuleID.TabIndex = 66;
			lbRuleID.Text = df.cfj("\u0009", 2);
			lbRuleID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			lbRuleID.MouseEnter += new System.EventHandler(DetailArea11_MouseEnter);
			lbRuleID.MouseLeave += new System.EventHandler(DetailArea11_MouseLeave);
			// 
			// lbMalwareType
			// 
			lbMalwareType.BackColor = System.Drawing.Color.Transparent;
			lbMalwareType.Font = new System.Drawing.Font(df.cfj("\u0009", 3), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lbMalwareType.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(121)))), ((int)(((byte)(138)))));
			lbMalwareType.Location = new System.Drawing.Point(589, 37);
			lbMalwareType.Name = df.cfj("\u0009", 1);
			lbMalwareType.Size = new System.Drawing.Size(300, 17);
			lbMalwareType.TabIndex = 217;
			lbMalwareType.Text = df.cfj("\u0009", 0);
			lbMalwareType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			lbMalwareType.Visible = false;
			// 
			// lbQuarantine
			// 
			lbQuarantine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			lbQuarantine.AutoSize = true;
			lbQuarantine.BackColor = System.Drawing.Color.Transparent;
			lbQuarantine.Font = new System.Drawing.Font(df.cfj("\u0009", 8), 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lbQuarantine.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(85)))), ((int)(((byte)(105)))));
			lbQuarantine.Location = new System.Drawing.Point(492, 64);
			lbQuarantine.Margin = new System.Windows.Forms.Padding(0);
			lbQuarantine.Name = df.cfj("\u0009", 4);
			lbQuarantine.Size = new System.Drawing.Size(108, 25);
			lbQuarantine.TabIndex = 72;
			lbQuarantine.Text = df.cfj("\u0009", 7);
			lbQuarantine.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			lbQuarantine.Visible = false;
			lbQuarantine.Click += new System.EventHandler(lbQuarantine_Click);
			lbQuarantine.MouseEnter += new System.EventHandler(Quarantine_MouseEnter);
			lbQuarantine.MouseLeave += new System.EventHandler(Quarantine_MouseLeave);
			// 
			// pbSandbox
			// 
			pbSandbox.Image = global::CyberLock.Properties.Resources.sandbox;
			pbSandbox.Location = new System.Drawing.Point(827, 7);
			pbSandbox.Name = df.cfj("\u0009", 3);
			pbSandbox.Size = new System.Drawing.Size(16, 16);
			pbSandbox.TabIndex = 67;
			pbSandbox.TabStop = false;
			pbSandbox.Visible = false;
			pbSandbox.Click += new System.EventHandler(SandboxButton_Click);
			pbSandbox.MouseEnter += new System.EventHandler(SandboxIcon_MouseEnter);
			pbSandbox.MouseLeave += new System.EventHandler(SandboxIcon_MouseLeave);
			// 
			// countdownTimer
			// 
			countdownTimer.Enabled = true;
			countdownTimer.Interval = 1000;
			countdownTimer.Tick += new System.EventHandler(SimpleMiniPrompt_Load);
			// 
			// pbLogo
			// 
			pbLogo.BackColor = System.Drawing.Color.Transparent;
			pbLogo.Image = global::CyberLock.Properties.Resources.logo24;
			pbLogo.Location = new System.Drawing.Point(7, 7);
			pbLogo.Name = df.cfj("\u0009", 0);
			pbLogo.Size = new System.Drawing.Size(24, 24);
			pbLogo.TabIndex = 209;
			pbLogo.TabStop = false;
			pbLogo.Click += new System.EventHandler(SandboxMenu_Click);
			// 
			// btnMaximize
			// 
			btnMaximize.BackColor = System.Drawing.Color.Transparent;
			btnMaximize.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			btnMaximize.FlatAppearance.BorderSize = 0;
			btnMaximize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			btnMaximize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			btnMaximize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnMaximize.Image = global::CyberLock.Properties.Resources.maximizelight;
			btnMaximize.Location = new System.Drawing.Point(805, 6);
			btnMaximize.Name = df.cfj("\u0009", 4);
			btnMaximize.Size = new System.Drawing.Size(16, 16);
			btnMaximize.TabIndex = 210;
			btnMaximize.TabStop = false;
			btnMaximize.UseVisualStyleBackColor = false;
			btnMaximize.Visible = false;
			btnMaximize.Click += new System.EventHandler(MoreOptionsIcon_Click);
			btnMaximize.MouseEnter += new System.EventHandler(MaximizeButton_MouseEnter);
			btnMaximize.MouseLeave += new System.EventHandler(MaximizeButton_MouseLeave);
			// 
			// pbLogoSmall
			// 
			pbLogoSmall.Image = global::CyberLock.Properties.Resources.logo16;
			pbLogoSmall.Location = new System.Drawing.Point(853, 7);
			pbLogoSmall.Name = df.cfj("\u0009", 8);
			pbLogoSmall.Size = new System.Drawing.Size(16, 16);
			pbLogoSmall.TabIndex = 212;
			pbLogoSmall.TabStop = false;
			pbLogoSmall.Click += new System.EventHandler(SandboxIcon_Click);
			pbLogoSmall.MouseEnter += new System.EventHandler(Logo_MouseEnter);
			pbLogoSmall.MouseLeave += new System.EventHandler(Logo_MouseLeave);
			// 
			// rtbDetails
			// 
			rtbDetails.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(34)))), ((int)(((byte)(46)))));
			rtbDetails.BorderStyle = System.Windows.Forms.BorderStyle.None;
			rtbDetails.DetectUrls = false;
			rtbDetails.Font = new System.Drawing.Font(df.cfj("\u0009", 6), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			rtbDetails.ForeColor = System.Drawing.Color.White;
			rtbDetails.Location = new System.Drawing.Point(15, 12);
			rtbDetails.Name = df.cfj("\u0009", 1);
			rtbDetails.ReadOnly = true;
			rtbDetails.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			rtbDetails.Size = new System.Drawing.Size(868, 240);
			rtbDetails.TabIndex = 213;
			rtbDetails.Text = "";
			rtbDetails.VScroll += new System.EventHandler(UpdateActionButtonsVisibility);
			// 
			// pnlText
			// 
			pnlText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(34)))), ((int)(((byte)(46)))));
			pnlText.Controls.Add(btnThumbsDown);
			pnlText.Controls.Add(btnThumbsUp);
			pnlText.Controls.Add(btnCopy);
			pnlText.Controls.Add(rtbDetails);
			pnlText.Location = new System.Drawing.Point(1, 105);
			pnlText.Name = df.cfj("\u0009", 8);
			pnlText.Size = new System.Drawing.Size(898, 264);
			pnlText.TabIndex = 214;
			pnlText.MouseEnter += new System.EventHandler(Prompt_Activity);
			pnlText.MouseLeave += new System.EventHandler(Content_MouseLeave);
			// 
			// btnThumbsDown
			// 
			btnThumbsDown.AutoSize = true;
			btnThumbsDown.BackColor = System.Drawing.Color.Transparent;
			btnThumbsDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			btnThumbsDown.FlatAppearance.BorderSize = 0;
			btnThumbsDown.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			btnThumbsDown.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			btnThumbsDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnThumbsDown.Image = global::CyberLock.Properties.Resources.thumbsdownlight;
			btnThumbsDown.Location = new System.Drawing.Point(837, 229);
			btnThumbsDown.Name = df.cfj("\u0009", 1);
			btnThumbsDown.Size = new System.Drawing.Size(22, 22);
			btnThumbsDown.TabIndex = 216;
			btnThumbsDown.TabStop = false;
			btnThumbsDown.UseVisualStyleBackColor = false;
			btnThumbsDown.Visible = false;
			btnThumbsDown.Click += new System.EventHandler(ThumbsDown_Click);
			btnThumbsDown.MouseEnter += new System.EventHandler(ThumbsDown_MouseEnter);
			btnThumbsDown.MouseLeave += new System.EventHandler(ThumbsDown_MouseLeave);
			// 
			// btnThumbsUp
			// 
			btnThumbsUp.AutoSize = true;
			btnThumbsUp.BackColor = System.Drawing.Color.Transparent;
			btnThumbsUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			btnThumbsUp.FlatAppearance.BorderSize = 0;
			btnThumbsUp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			btnThumbsUp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			btnThumbsUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnThumbsUp.Image = global::CyberLock.Properties.Resources.thumbsuplight;
			btnThumbsUp.Location = new System.Drawing.Point(809, 229);
			btnThumbsUp.Name = df.cfj("\u0009", 6);
			btnThumbsUp.Size = new System.Drawing.Size(22, 22);
			btnThumbsUp.TabIndex = 215;
			btnThumbsUp.TabStop = false;
			btnThumbsUp.UseVisualStyleBackColor = false;
			btnThumbsUp.Visible = false;
			btnThumbsUp.Click += new System.EventHandler(ThumbsUp_Click);
			btnThumbsUp.MouseEnter += new System.EventHandler(ThumbsUp_MouseEnter);
			btnThumbsUp.MouseLeave += new System.EventHandler(ThumbsUp_MouseLeave);
			// 
			// btnCopy
			// 
			btnCopy.AutoSize = true;
			btnCopy.BackColor = System.Drawing.Color.Transparent;
			btnCopy.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			btnCopy.FlatAppearance.BorderSize = 0;
			btnCopy.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			btnCopy.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			btnCopy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnCopy.Image = global::CyberLock.Properties.Resources.copylight;
			btnCopy.Location = new System.Drawing.Point(781, 229);
			btnCopy.Name = df.cfj("\u0009", 1);
			btnCopy.Size = new System.Drawing.Size(22, 22);
			btnCopy.TabIndex = 214;
			btnCopy.TabStop = false;
			btnCopy.UseVisualStyleBackColor = false;
			btnCopy.Visible = false;
			btnCopy.Click += new System.EventHandler(CopyButton_Click);
			btnCopy.MouseEnter += new System.EventHandler(CopyButton_MouseEnter);
			btnCopy.MouseLeave += new System.EventHandler(CopyButton_MouseLeave);
			// 
			// lbBlock
			// 
			lbBlock.AutoSize = true;
			lbBlock.BackColor = System.Drawing.Color.Transparent;
			lbBlock.Font = new System.Drawing.Font(df.cfj("\u0009", 7), 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lbBlock.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(85)))), ((int)(((byte)(105)))));
			lbBlock.Location = new System.Drawing.Point(421, 64);
			lbBlock.Margin = new System.Windows.Forms.Padding(0);
			lbBlock.Name = df.cfj("\u0009", 2);
			lbBlock.Size = new System.Drawing.Size(58, 25);
			lbBlock.TabIndex = 215;
			lbBlock.Text = df.cfj("\u0009", 8);
			lbBlock.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			lbBlock.Visible = false;
			lbBlock.Click += new System.EventHandler(lbBlock_Click);
			lbBlock.MouseEnter += new System.EventHandler(Block_MouseEnter);
			lbBlock.MouseLeave += new System.EventHandler(Block_MouseLeave);
			// 
			// lbVerdict
			// 
			lbVerdict.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			lbVerdict.AutoSize = true;
			lbVerdict.BackColor = System.Drawing.Color.Transparent;
			lbVerdict.Font = new System.Drawing.Font(df.cfj("\u0009", 6), 18.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lbVerdict.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(255)))), ((int)(((byte)(222)))));
			lbVerdict.Location = new System.Drawing.Point(33, 0);
			lbVerdict.Margin = new System.Windows.Forms.Padding(0);
			lbVerdict.Name = df.cfj("\u0009", 2);
			lbVerdict.Size = new System.Drawing.Size(129, 35);
			lbVerdict.TabIndex = 216;
			lbVerdict.Text = df.cfj("\u0009", 1);
			lbVerdict.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbMalwareName
			// 
			lbMalwareName.AutoSize = true;
			lbMalwareName.BackColor = System.Drawing.Color.Transparent;
			lbMalwareName.Font = new System.Drawing.Font(df.cfj("\u0009", 5), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lbMalwareName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(121)))), ((int)(((byte)(138)))));
			lbMalwareName.Location = new System.Drawing.Point(3, 33);
			lbMalwareName.Name = df.cfj("\u0009", 6);
			lbMalwareName.Size = new System.Drawing.Size(97, 17);
			lbMalwareName.TabIndex = 218;
			lbMalwareName.Text = df.cfj("\u0009", 0);
			lbMalwareName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			lbMalwareName.Visible = false;
			// 
			// lbRecommended
			// 
			lbRecommended.AutoSize = true;
			lbRecommended.BackColor = System.Drawing.Color.Transparent;
			lbRecommended.Font = new System.Drawing.Font(df.cfj("\u0009", 8), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lbRecommended.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(87)))));
			lbRecommended.Location = new System.Drawing.Point(409, 87);
			lbRecommended.Margin = new System.Windows.Forms.Padding(0);
			lbRecommended.Name = df.cfj("\u0009", 5);
			lbRecommended.Size = new System.Drawing.Size(83, 13);
			lbRecommended.TabIndex = 220;
			lbRecommended.Text = df.cfj("\u0009", 6);
			lbRecommended.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			lbRecommended.Visible = false;
			// 
			// SimpleMiniPrompt
			// 
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(28)))), ((int)(((byte)(33)))));
			BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			ClientSize = new System.Drawing.Size(900, 370);
			ControlBox = false;
			Controls.Add(lbRecommended);
			Controls.Add(lbBlock);
			Controls.Add(pbLogoSmall);
			Controls.Add(lbQuarantine);
			Controls.Add(btnMaximize);
			Controls.Add(pbLogo);
			Controls.Add(pbSandbox);
			Controls.Add(lbBlockedItem);
			Controls.Add(pbBlockedItemIcon);
			Controls.Add(lbAllow);
			Controls.Add(btnClose);
			Controls.Add(lbMoreInfo);
			Controls.Add(lbMessage);
			Controls.Add(lbAutoCloseMiniPrompt);
			Controls.Add(lbVerdict);
			Controls.Add(lbMalwareName);
			Controls.Add(pnlDetails);
			Controls.Add(pnlText);
			DoubleBuffered = true;
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			Icon = ((System.Drawing.Icon)(componentResourceManager.GetObject("$this.Icon")));
			MaximizeBox = false;
			MinimizeBox = false;
			Name = df.cfj("\u0009", 7);
			Opacity = 0D;
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			Text = df.cfj("\u0009", 8);
			TopMost = true;
			FormClosing += new System.Windows.Forms.FormClosingEventHandler(SimpleMiniPrompt_FormClosing);
			Load += new System.EventHandler(SimpleMiniPrompt_Load);
			Paint += new System.Windows.Forms.PaintEventHandler(SimpleMiniPrompt_Paint);
			MouseEnter += new System.EventHandler(Prompt_MouseEnter);
			MouseLeave += new System.EventHandler(Prompt_MouseLeave);
			((System.ComponentModel.ISupportInitialize)(pbBlockedItemIcon)).EndInit();
			pnlDetails.ResumeLayout(false);
			pnlDetails.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(pbSandbox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(pbLogo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(pbLogoSmall)).EndInit();
			pnlText.ResumeLayout(false);
			pnlText.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
