/*
 * Manages the rule view of the settings form: it fills the ruleset dropdowns, rebuilds the panel
 * of rule controls for the chosen ruleset, deletes a rule, and paints the ruleset dropdown
 * entries. LocalSettings._CurrentRuleset is the shared selection. LoadRuleset uses it to set the
 * dropdown text, LoadAllRules uses it to pick which rules to show, and DeleteRule may reset it.
 * All rule data comes from CurrentData.RulesItems, which LoadAllRules reloads through
 * CurrentData.LoadRulesItems before filtering. DeleteRule removes a rule, redraws through
 * LoadAllRules, and then falls back to the Str60 ruleset when the current one has no rules left.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CyberLock
{
    internal partial class Settings : Form
    {
        #region Utilities

        /// <summary>
        /// Removes the rule with the given index from the current ruleset, then redraws the view.
        /// Any exception is logged and swallowed, so the caller never sees a failure.
        /// </summary>
        private void DeleteRule(int ruleIndex)
        {
            RulesItem ruleToDelete;
            bool foundRuleset;
            try
            {
                //find the rule in the current ruleset
                ruleToDelete = null;

                // The loop has no break, so if two rules share the index the last match is the one
                // removed. ToList iterates over a copy of the collection.
                foreach (RulesItem ri in CurrentData.RulesItems.ToList())
                {
                    if (ri.Ruleset.Equals(LocalSettings._CurrentRuleset) && ri.RuleIndex == ruleIndex)
                    {
                        ruleToDelete = ri;
                    }
                }

                // When no rule matches, nothing is removed and the view is not reloaded, but the
                // empty-ruleset check below still runs.
                if (ruleToDelete != null)
                {
                    CurrentData.RemoveCurrentRule(ruleToDelete);
                    LoadAllRules();
                }

                //if selected view item deleted, switch back to the default ruleset
                foundRuleset = false;

                // This runs after the removal, so deleting the last rule of a ruleset leaves no
                // match here.
                foreach (RulesItem ri in CurrentData.RulesItems.ToList())
                {
                    if (ri.Ruleset.Equals(LocalSettings._CurrentRuleset))
                    {
                        foundRuleset = true;
                        break;
                    }
                }
                if (!foundRuleset)
                {
                    // The fallback is saved through VSSettings, shown in the dropdown, and the
                    // dropdown list is rebuilt. LoadAllRules was already called above, against the
                    // old ruleset.
                    LocalSettings._CurrentRuleset = CurrentData.RM.GetString("Str60");
                    VSSettings.SetStringItem("CurrentRuleset", LocalSettings._CurrentRuleset);
                    cbbRuleset.Text = LocalSettings._CurrentRuleset;
                    LoadRuleset();
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("Error Refreshing the Settings Form. Error: " + ex.Message + ". Stack: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Rebuilds both ruleset dropdowns. cbbRuleset gets this order: the My_Rulesets entry,
        /// Str60, each user ruleset once, Str78, Create_a_new_Ruleset, the Community_Rulesets
        /// entry, then every community ruleset. cbbRulesetAlt gets only the user rulesets.
        /// </summary>
        private void LoadRuleset()
        {
            //clear the dropdowns
            cbbRuleset.Items.Clear();
            cbbRulesetAlt.Items.Clear();

            cbbRuleset.Items.AddRange(new object[] { CurrentData.RM.GetString("My_Rulesets"), CurrentData.RM.GetString("Str60") });

            //add each ruleset once
            foreach (RulesItem ri in CurrentData.RulesItems.ToList())
            {
                // Str60 and community rulesets are skipped because they are added in their own
                // places in the list. The Contains check keeps a ruleset shared by many rules from
                // appearing more than once.
                if (!ri.Ruleset.Equals(CurrentData.RM.GetString("Str60")) && !IsCommunityRuleset(ri.Ruleset) && !cbbRuleset.Items.Equals(ri.Ruleset) && !cbbRuleset.Items.Contains(ri.Ruleset))
                {
                    cbbRuleset.Items.Add(ri.Ruleset);
                    cbbRulesetAlt.Items.Add(ri.Ruleset);
                    // This flag is only ever set to true here, never cleared.
                    _UserRulesetAdded = true;
                }
            }

            cbbRuleset.Items.AddRange(new object[] { CurrentData.RM.GetString("Str78"), CurrentData.RM.GetString("Create_a_new_Ruleset"), CurrentData.RM.GetString("Community_Rulesets") });
            cbbRuleset.Items.AddRange(CurrentData.CommunityRulesestList.ToArray());

            // The selection is set last, after every item exists, so the current ruleset can be
            // matched in the list.
            cbbRuleset.Text = LocalSettings._CurrentRuleset;
        }

        /// <summary>
        /// Rebuilds the rule panel. It reloads the rule data, keeps the rules of the current
        /// ruleset, sorts them by index from highest to lowest, applies _RuleViewFilter, and adds
        /// one Rule control per rule with text built in layers. Errors are logged and not rethrown.
        /// </summary>
        private void LoadAllRules()
        {
            List<RulesItem> thisView;
            try
            {
                //fill the recent items
                cbbRecentItems.Items.Clear();

                foreach (ProcessItem pi in CurrentData.RecentMissedItems)
                {
                    cbbRecentItems.Items.Add(pi.ProcessName);
                }

                // If Str78 is the selected entry, the text is put back to the current ruleset so
                // the rule match below does not use that entry.
                if (cbbRuleset.Text.Equals(CurrentData.RM.GetString("Str78")))
                {
                    cbbRuleset.Text = LocalSettings._CurrentRuleset;
                }

                cbbRecentItems.Text = CurrentData.RM.GetString("");

                // The rules are reloaded before filtering, so the view reflects the stored data
                // and not an older in-memory list.
                CurrentData.LoadRulesItems();

                //clear the controls on the Rule Grouping (in case user is refreshing after a deletion)
                pnContainer.Controls.Clear();

                //create a new list
                thisView = new List<RulesItem>();

                //reset the counter
                LocalSettings._CurrentRulesetCount = 0;

                //load only the Rules where Ruleset selected
                foreach (RulesItem ri in CurrentData.RulesItems.ToList())
                {
                    // _CurrentRulesetCount counts every rule in the ruleset before any view
                    // filter, so the label below can show more rules than the panel does.
                    if (ri.Ruleset.Equals(LocalSettings._CurrentRuleset))
                    {
                        thisView.Add(ri);

                        //capture the count
                        LocalSettings._CurrentRulesetCount++;
                    }
                }

                // A community ruleset with no local rules switches the dropdown to Str60 and
                // returns early. The panel stays empty and Opacity is not set on this path.
                if (LocalSettings._CurrentRulesetCount == 0 && IsCommunityRuleset(LocalSettings._CurrentRuleset))
                {
                    cbbRuleset.Text = CurrentData.RM.GetString("Str60");
                    return;
                }

                //order by the rule index
                thisView = thisView.OrderBy(o => o.RuleIndex).ToList();

                //now reverse it
                thisView.Reverse();

                //set the name of the selected view
                if (_SettingsTabIndex == 12)
                {
                    // Only on tab 12: a single rule shows Str50, and any other count shows the
                    // number and Str21. For example, 4 gives "4 " followed by Str21.
                    if (LocalSettings._CurrentRulesetCount == 1)
                    {
                        lbThreatsBlocked.Text = CurrentData.RM.GetString("Str50");
                    }
                    else
                    {
                        lbThreatsBlocked.Text = LocalSettings._CurrentRulesetCount.ToString() + " " + CurrentData.RM.GetString("Str21");
                    }
                }

                //add the control to the view window
                foreach (RulesItem ri in thisView)
                {
                    // Rules are matched against the dropdown text as well as _CurrentRuleset, so a
                    // rule is drawn only when both agree.
                    if (ri.Ruleset.Equals(cbbRuleset.Text))
                    {
                        switch (_RuleViewFilter)
                        {
                            // Filters 1 and 2 skip rules whose Action is empty, filter 3 skips
                            // rules with SimpleDigitalSignature 0, and any other value shows every
                            // rule.
                            case 1:
                                if (ri.Action.Equals(""))
                                {
                                    continue;
                                }
                                break;
                            case 2:
                                if (ri.Action.Equals(""))
                                {
                                    continue;
                                }
                                break;
                            case 3:
                                if (ri.SimpleDigitalSignature == 0)
                                {
                                    continue;
                                }
                                break;
                            default:
                                break;
                        }

                        string ruleText = null;
                        string signatureText = null;
                        string voodooText = null;
                        string fullText = null;
                        // The signer icon defaults to Str79 and the name/thumbprint separator to
                        // the U+2800 character. Both are changed below depending on which signer
                        // fields are present.
                        string sigIcon = CurrentData.RM.GetString("Str79") + "\u2800\u2800";
                        string key = "\u2800";
                        string actionPath = ri.RuleType;
                        string modeText;
                        string signatureStatus;

                        // Str3 is tested before the "u" prefix, so it wins even though both could
                        // match.
                        if (ri.RuleType.Equals("Str2"))
                        {
                            actionPath = "\u2800" + ri.RulePath + "" + CurrentData.RM.GetString(ri.RuleType);
                        }
                        else if (ri.RuleType.Equals("Str3"))
                        {
                            actionPath = "\u2800" + CurrentData.RM.GetString("u3") + "\u2800" + ri.RulePath.Substring(ri.RulePath.LastIndexOf("\u2800") + 1).ToUpper();
                        }
                        else if (ri.RuleType.StartsWith("u"))
                        {
                            actionPath = "\u2800" + CurrentData.RM.GetString("u1") + "\u2800" + ri.RulePath;
                        }
                        else
                        {
                            actionPath = "\u2800" + CurrentData.RM.GetString(ri.RuleType);
                        }

                        //mode text
                        modeText = string.Empty;

                        // LandeRenMode 1 to 5 each pick a resource string; any other value leaves
                        // modeText empty.
                        if (ri.LandeRenMode == 1)
                        {
                            modeText = "" + CurrentData.RM.GetString("");
                        }
                        else if (ri.LandeRenMode == 2)
                        {
                            modeText = "" + CurrentData.RM.GetString("");
                        }
                        else if (ri.LandeRenMode == 3)
                        {
                            modeText = "" + CurrentData.RM.GetString("");
                        }
                        else if (ri.LandeRenMode == 4)
                        {
                            modeText = "" + CurrentData.RM.GetString("");
                        }
                        else if (ri.LandeRenMode == 5)
                        {
                            modeText = "" + CurrentData.RM.GetString("");
                        }

                        // ruleText is the first layer of the text. signatureText, voodooText and
                        // fullText each start from the layer before and append to it.
                        ruleText = CurrentData.RM.GetString(ri.Action + "") + actionPath + modeText + Environment.NewLine;

                        if (ri.IncludeDigitalSignature == 1)
                        {
                            // With only a thumbprint the icon changes to Str75; with exactly one
                            // of name or thumbprint the separator is dropped, so nothing sits
                            // between them.
                            if (ri.SignerName.Length == 0 && ri.SignerThumbprint.Length > 0)
                            {
                                sigIcon = CurrentData.RM.GetString("Str75") + "\u2800\u2800";

                                key = "";
                            }
                            else if (ri.SignerName.Length > 0 && ri.SignerThumbprint.Length == 0)
                            {
                                key = "";
                            }

                            signatureStatus = "" + CurrentData.RM.GetString("");

                            // Valid and verified flags pick a status line. Both zero sets it to
                            // null, which means no status line is added below.
                            if (ri.DigitalSignatureValid == 1 && ri.DigitalSignatureVerified == 0)
                            {
                                signatureStatus = "" + CurrentData.RM.GetString("");
                            }
                            else if (ri.DigitalSignatureValid == 0 && ri.DigitalSignatureVerified == 1)
                            {
                                signatureStatus = "" + CurrentData.RM.GetString("");
                            }
                            else if (ri.DigitalSignatureValid == 0 && ri.DigitalSignatureVerified == 0)
                            {
                                signatureStatus = null;
                            }

                            //build the signer name text
                            if (ri.SignerName.Length > 0 || ri.SignerThumbprint.Length > 0)
                            {
                                string signerName;

                                // Names longer than 25 characters are cut. A 30-character name
                                // keeps its first 25, followed by the separator and the
                                // thumbprint.
                                signerName = (ri.SignerName.Length <= 25 ? ri.SignerName : ri.SignerName.Substring(0, 25)) + key + ri.SignerThumbprint;

                                // AllDigitalSignatures replaces the whole name and thumbprint text
                                // with Str72.
                                if (ri.AllDigitalSignatures == 1)
                                {
                                    signerName = CurrentData.RM.GetString("Str72");
                                }

                                if (signatureStatus == null)
                                {
                                    signatureText = ruleText + sigIcon + signerName + Environment.NewLine;
                                }
                                else
                                {
                                    signatureText = ruleText + sigIcon + signerName + Environment.NewLine + signatureStatus + Environment.NewLine;
                                }
                            }
                            else if (ri.SignerName.Length == 0 && ri.SignerThumbprint.Length == 0)
                            {
                                // With no signer data, the signature line appears only when
                                // AllDigitalSignatures is set; otherwise the text stays as the
                                // plain rule text.
                                if (ri.AllDigitalSignatures == 1)
                                {
                                    if (signatureStatus == null)
                                    {
                                        signatureText = ruleText + sigIcon + CurrentData.RM.GetString("") + Environment.NewLine;
                                    }
                                    else
                                    {
                                        signatureText = ruleText + sigIcon + CurrentData.RM.GetString("") + Environment.NewLine + signatureStatus + Environment.NewLine;
                                    }
                                }
                                else
                                {
                                    signatureText = ruleText;
                                }
                            }
                        }
                        else
                        {
                            // Without IncludeDigitalSignature the signature layer adds nothing.
                            signatureText = ruleText;
                        }

                        //AI score text
                        if (ri.IncludeElneNor == 1)
                        {
                            string voodooLabel;

                            voodooLabel = CurrentData.RM.GetString("") + "";

                            if (ri.Action.Equals(""))
                            {
                                voodooLabel = CurrentData.RM.GetString("") + "";
                            }

                            // A nonzero OverrideElneNor appends an extra resource string after the
                            // ElneNorValue.
                            if (ri.OverrideElneNor == 0)
                            {
                                voodooText = signatureText + voodooLabel + ri.ElneNorValue.ToString() + Environment.NewLine;
                            }
                            else
                            {
                                voodooText = signatureText + voodooLabel + ri.ElneNorValue.ToString() + "" + CurrentData.RM.GetString("") + Environment.NewLine;
                            }
                        }
                        else
                        {
                            voodooText = signatureText;
                        }

                        //cloud scan text
                        if (ri.IncludeWhitelistCloudScan == 1)
                        {
                            string cloudResult;

                            cloudResult = string.Empty;

                            // WhitelistCloudResult 1 to 4 each pick a label; other values add
                            // nothing. No newline follows this line.
                            if (ri.WhitelistCloudResult == 1)
                            {
                                cloudResult = CurrentData.RM.GetString("");
                            }
                            else if (ri.WhitelistCloudResult == 2)
                            {
                                cloudResult = CurrentData.RM.GetString("");
                            }
                            else if (ri.WhitelistCloudResult == 3)
                            {
                                cloudResult = CurrentData.RM.GetString("");
                            }
                            else if (ri.WhitelistCloudResult == 4)
                            {
                                cloudResult = CurrentData.RM.GetString("");
                            }

                            fullText = voodooText + cloudResult;
                        }
                        else
                        {
                            fullText = voodooText;
                        }

                        //add to the control list
                        if (ri.SimpleDigitalSignature == 0)
                        {
                            // Rules with SimpleDigitalSignature 0 get the full text. The others
                            // get signatureText, which leaves out the ElneNor and cloud lines.
                            pnContainer.Controls.Add(new Rule(ri.ID, pnContainer, pnView, ri.RuleIndex, fullText, ri.EnableRule));
                        }
                        else
                        {
                            pnContainer.Controls.Add(new Rule(ri.ID, pnContainer, pnView, ri.RuleIndex, signatureText, ri.EnableRule));
                        }
                    }
                }

                //reset the heights
                if (pnContainer.Controls.Count > 0)
                {
                    int newHeight;

                    // This assumes every Rule control has the height of the first one. Five
                    // controls of 60 pixels give a panel 300 pixels high.
                    newHeight = pnContainer.Controls.Count * pnContainer.Controls[0].Height;
                    pnContainer.Height = newHeight;
                }

                //scrollbar to top
                pnContainer.Focus();
                // Opacity is set only when the rebuild runs to the end; the early return and the
                // catch path both skip it.
                Opacity = 1;
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("Error refreshing the BlockLater Form. Error: " + ex.Message + ". Stack: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Owner-draws each ruleset dropdown entry. Entries matching the two resource strings
        /// tested below are drawn bold on a panel background. The others are drawn regular, with
        /// the blue fill when selected.
        /// </summary>
        private void cbbRuleset_DrawItem(object sender, DrawItemEventArgs e)
        {
            Rectangle bounds = e.Bounds;
            string itemText;
            Font regularFont;
            Font boldFont;
            SolidBrush textBrush;

            // A negative index comes with no item to draw, so nothing is painted.
            if (e.Index < 0)
            {
                return;
            }

            itemText = cbbRuleset.GetItemText(cbbRuleset.Items[e.Index]);
            regularFont = new Font("", 8f, FontStyle.Regular);
            boldFont = new Font("", 8f, FontStyle.Bold);
            textBrush = new SolidBrush(Colors.LabelColor);

            //header items
            if (itemText.Equals(CurrentData.RM.GetString("")) || itemText.Equals(CurrentData.RM.GetString("")))
            {
                // Dark mode uses the large panel colour; otherwise a fixed opaque grey fills the
                // entry.
                if (LocalSettings._DarkMode)
                {
                    e.Graphics.FillRectangle(new SolidBrush(Colors.LargePanelColor), bounds);
                }
                else
                {
                    e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(255, 240, 240, 240)), bounds);
                }

                e.Graphics.DrawString(itemText, boldFont, textBrush, bounds);
            }
            else
            {
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    e.Graphics.FillRectangle(new SolidBrush(Colors.BlueColor), bounds);
                }
                else
                {
                    e.Graphics.FillRectangle(new SolidBrush(Colors.SmallPanelColor), bounds);
                }

                e.Graphics.DrawString(itemText, regularFont, textBrush, bounds);
            }

            // The two fonts are created on every draw call and disposed here, at its end.
            regularFont.Dispose();
            boldFont.Dispose();
        }

        /// <summary>
        /// Returns true only when the name is in CommunityRulesestList exactly as given.
        /// List.Contains on strings uses ordinal, case-sensitive equality.
        /// </summary>
        private bool IsCommunityRuleset(string ruleset)
        {
            if (CurrentData.CommunityRulesestList.ToList().Contains(ruleset))
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
