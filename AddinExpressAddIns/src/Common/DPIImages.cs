using AddinExpress.AddIns.Templates;
using System.Drawing;

namespace AddinExpress.AddIns.Common {
    /// <summary>
    /// Provides a skin name and icons depending on the DPI.
    /// </summary>
    public static class DPIImages {
        /// <summary>
        /// Get a current skin name depending on the DPI.
        /// </summary>
        public static string SkinName {
            // DPIUtils.DPI is read again on every test and on every access; this class caches
            // nothing. A caller that stores the returned name keeps the old skin if the DPI value
            // changes later.
            get {
                // The tiers are checked from highest to lowest, and the first match wins. If the
                // 120 test came first, every DPI of 120 or more would stop there and the 144 and
                // 192 skins could never be chosen. New tiers must keep this descending order.
                if (DPIUtils.DPI >= 192f)
                    return "Blue_192";
                // A DPI between two tiers rounds down to the lower one. For example, 168 DPI
                // (175%) fails the 192 test, passes this one and gets "Blue_144".
                if (DPIUtils.DPI >= 144f)
                    return "Blue_144";
                if (DPIUtils.DPI >= 120f)
                    return "Blue_120";
                // Any DPI below 120 lands here, including values below 96 and zero. So this
                // default covers every reading that fails the tests above.
                return "Blue_buttons";
            }
        }

        /// <summary>
        /// Get an icon for the Help button depending on the DPI.
        /// </summary>
        public static Image Help {
            get {
                // The same descending threshold order as SkinName applies here and in every getter
                // below that has four tiers. The highest threshold must be tested first, or the
                // larger images are never reached.
                if (DPIUtils.DPI >= 192f)
                    return Images.btn_help_192;
                // A DPI of 144 up to, but not including, 192 gets the 144 image. For example, 168
                // DPI returns btn_help_144.
                if (DPIUtils.DPI >= 144f)
                    return Images.btn_help_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.btn_help_120;
                // Below 120 DPI, including any reading under 96, this returns the 96 image.
                return Images.btn_help_96;
            }
        }

        /// <summary>
        /// Get an icon for the Info button depending on the DPI.
        /// </summary>
        public static Image Info {
            get {
                // The Info icon uses the same four tiers as Help. Both icons therefore come from
                // the same size tier at any DPI.
                if (DPIUtils.DPI >= 192f)
                    return Images.btn_info_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.btn_info_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.btn_info_120;
                return Images.btn_info_96;
            }
        }

        /// <summary>
        /// Get an icon for the Key button depending on the DPI.
        /// </summary>
        public static Image Key {
            get {
                // The Key icon uses the standard four tiers. A DPI of exactly 192 returns
                // btn_key_192, because the test is greater-than-or-equal.
                if (DPIUtils.DPI >= 192f)
                    return Images.btn_key_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.btn_key_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.btn_key_120;
                return Images.btn_key_96;
            }
        }

        /// <summary>
        /// Get an icon for the Mail button depending on the DPI.
        /// </summary>
        public static Image Mail {
            get {
                // The Mail icon uses the standard four tiers. For example, 144 DPI exactly returns
                // btn_mail_144.
                if (DPIUtils.DPI >= 192f)
                    return Images.btn_mail_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.btn_mail_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.btn_mail_120;
                return Images.btn_mail_96;
            }
        }

        /// <summary>
        /// Get an icon for the Options button depending on the DPI.
        /// </summary>
        public static Image Options {
            get {
                // The Options icon uses the standard four tiers. Any DPI below 120 returns
                // btn_options_96.
                if (DPIUtils.DPI >= 192f)
                    return Images.btn_options_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.btn_options_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.btn_options_120;
                return Images.btn_options_96;
            }
        }

        /// <summary>
        /// Get an icon for the Grip depending on the DPI.
        /// </summary>
        public static Image Grip {
            get {
                // The grip follows the four-tier order. At 192 DPI and above it gets grip_192, and
                // at 144 up to 191 it gets grip_144.
                if (DPIUtils.DPI >= 192f)
                    return Images.grip_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.grip_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.grip_120;
                return Images.grip_96;
            }
        }

        /// <summary>
        /// Get an icon for the HelpBig button depending on the DPI.
        /// </summary>
        public static Image HelpBig {
            get {
                // This getter has only three tiers, so at 192 DPI and above it falls into this
                // branch and returns the 144 image. Adding a 192 branch above this line would
                // change the image shown on the largest screens.
                if (DPIUtils.DPI >= 144f)
                    return Images.help_big_orange_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.help_big_orange_120;
                return Images.help_big_orange_96;
            }
        }

        /// <summary>
        /// Get an icon for the HelpSmall button depending on the DPI.
        /// </summary>
        public static Image HelpSmall {
            get {
                // Like HelpBig, this getter has no 192 tier, so 192 DPI and above gets the 144
                // image. Adding a 192 image means adding a branch above this one.
                if (DPIUtils.DPI >= 144f)
                    return Images.help_small_orange_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.help_small_orange_120;
                return Images.help_small_orange_96;
            }
        }

        /// <summary>
        /// Get an icon for the HelpSmallBlue button depending on the DPI.
        /// </summary>
        public static Image HelpSmallBlue {
            get {
                // Unlike HelpSmall, this blue variant has a 192 tier. The two properties can
                // therefore return images of different sizes at 192 DPI and above.
                if (DPIUtils.DPI >= 192f)
                    return Images.help_small_blue_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.help_small_blue_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.help_small_blue_120;
                return Images.help_small_blue_96;
            }
        }

        /// <summary>
        /// Get an icon for the Informer depending on the DPI.
        /// </summary>
        public static Image Informer {
            get {
                // This getter has only three tiers, so any DPI of 144 or more, 192 included,
                // returns the 144 image.
                if (DPIUtils.DPI >= 144f)
                    return Images.informer_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.informer_120;
                return Images.informer_96;
            }
        }

        /// <summary>
        /// Get the Question icon depending on the DPI.
        /// </summary>
        public static Image Question {
            get {
                // The message-box icons (Question, Error, Warning) share the same four thresholds.
                // A given DPI always selects the same size tier across all three.
                if (DPIUtils.DPI >= 192f)
                    return Images.mb_question_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.mb_question_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.mb_question_120;
                return Images.mb_question_96;
            }
        }

        /// <summary>
        /// Get the Error icon depending on the DPI.
        /// </summary>
        public static Image Error {
            get {
                if (DPIUtils.DPI >= 192f)
                    return Images.mb_error_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.mb_error_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.mb_error_120;
                return Images.mb_error_96;
            }
        }

        /// <summary>
        /// Get the Warning icon depending on the DPI.
        /// </summary>
        public static Image Warning {
            get {
                if (DPIUtils.DPI >= 192f)
                    return Images.mb_warning_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.mb_warning_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.mb_warning_120;
                return Images.mb_warning_96;
            }
        }

        /// <summary>
        /// Get an icon for the Match button depending on the DPI.
        /// </summary>
        public static Image Match {
            get {
                // The Match icon uses the standard four tiers. For example, 150 DPI returns
                // match_144.
                if (DPIUtils.DPI >= 192f)
                    return Images.match_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.match_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.match_120;
                return Images.match_96;
            }
        }

        /// <summary>
        /// Get an icon for the Append button depending on the DPI.
        /// </summary>
        public static Image Append {
            get {
                // At 192 DPI and above this returns plus_196. The resource names for the other
                // tiers follow the 144, 120 and 96 pattern.
                if (DPIUtils.DPI >= 192f)
                    return Images.plus_196;
                if (DPIUtils.DPI >= 144f)
                    return Images.plus_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.plus_120;
                return Images.plus_96;
            }
        }

        /// <summary>
        /// Get an icon for the TipSmallGray button depending on the DPI.
        /// </summary>
        public static Image TipSmallGray {
            get {
                // This getter has only three tiers, so any DPI of 144 or more, 192 included,
                // returns the 144 image.
                if (DPIUtils.DPI >= 144f)
                    return Images.tip_small_gray_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.tip_small_gray_120;
                return Images.tip_small_gray_96;
            }
        }

        /// <summary>
        /// Get an icon for the TipSmallOrange button depending on the DPI.
        /// </summary>
        public static Image TipSmallOrange {
            get {
                // This getter has only three tiers, so any DPI of 144 or more, 192 included,
                // returns the 144 image.
                if (DPIUtils.DPI >= 144f)
                    return Images.tip_small_orange_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.tip_small_orange_120;
                return Images.tip_small_orange_96;
            }
        }

        /// <summary>
        /// Get an icon for the TipSmallBlue button depending on the DPI.
        /// </summary>
        public static Image TipSmallBlue {
            get {
                // TipSmallBlue reads the tip_* images, not tip_small_blue_*. It is also the only
                // tip getter with a 192 tier, unlike TipSmallGray and TipSmallOrange.
                if (DPIUtils.DPI >= 192f)
                    return Images.tip_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.tip_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.tip_120;
                return Images.tip_96;
            }
        }

        /// <summary>
        /// Get an icon for the Update button depending on the DPI.
        /// </summary>
        public static Image Update {
            get {
                // The Update icon uses the standard four tiers. For example, 200 DPI returns
                // update_192.
                if (DPIUtils.DPI >= 192f)
                    return Images.update_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.update_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.update_120;
                return Images.update_96;
            }
        }

        /// <summary>
        /// Get an icon for the SelectRange button depending on the DPI.
        /// </summary>
        public static Image SelectRange {
            get {
                // SelectRange uses the standard four tiers. For example, 110 DPI falls through to
                // select_range_96.
                if (DPIUtils.DPI >= 192f)
                    return Images.select_range_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.select_range_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.select_range_120;
                return Images.select_range_96;
            }
        }

        /// <summary>
        /// Get an icon for the GroupCloseButton button depending on the DPI.
        /// </summary>
        public static Image GroupCloseButton {
            get {
                // GroupCloseButton and GroupOpenButton use identical thresholds. The closed and
                // open states therefore always swap between images of the same tier.
                if (DPIUtils.DPI >= 192f)
                    return Images.group_close_btn_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.group_close_btn_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.group_close_btn_120;
                return Images.group_close_btn_96;
            }
        }

        /// <summary>
        /// Get an icon for the GroupOpenButton button depending on the DPI.
        /// </summary>
        public static Image GroupOpenButton {
            get {
                if (DPIUtils.DPI >= 192f)
                    return Images.group_open_btn_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.group_open_btn_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.group_open_btn_120;
                return Images.group_open_btn_96;
            }
        }

        /// <summary>
        /// Get the Logo image depending on the DPI.
        /// </summary>
        public static Image Logo {
            get {
                // The logo follows the same four tiers. A DPI below 120 gets logo_96.
                if (DPIUtils.DPI >= 192f)
                    return Images.logo_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.logo_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.logo_120;
                return Images.logo_96;
            }
        }

        /// <summary>
        /// Get an icon for the Reverse button depending on the DPI.
        /// </summary>
        public static Image Reverse {
            get {
                // The Reverse icon uses the standard four tiers. For example, 130 DPI returns
                // reverse_120.
                if (DPIUtils.DPI >= 192f)
                    return Images.reverse_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.reverse_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.reverse_120;
                return Images.reverse_96;
            }
        }

        /// <summary>
        /// Get an icon for the FolderBrowser broken link depending on the DPI.
        /// </summary>
        public static Image fbl_brokenlink {
            get {
                // The folder-browser icons all use the same four thresholds. So at any one DPI
                // every node image in the tree comes from the same size tier.
                if (DPIUtils.DPI >= 192f)
                    return Images.fbl_brokenlink_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.fbl_brokenlink_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.fbl_brokenlink_120;
                return Images.fbl_brokenlink_96;
            }
        }

        /// <summary>
        /// Get an icon for the FolderBrowser Folder depending on the DPI.
        /// </summary>
        public static Image fbl_folder {
            get {
                if (DPIUtils.DPI >= 192f)
                    return Images.fbl_folder_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.fbl_folder_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.fbl_folder_120;
                return Images.fbl_folder_96;
            }
        }

        /// <summary>
        /// Get an icon for the FolderBrowser workbook depending on the DPI.
        /// </summary>
        public static Image fbl_workbook {
            get {
                if (DPIUtils.DPI >= 192f)
                    return Images.fbl_workbook_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.fbl_workbook_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.fbl_workbook_120;
                return Images.fbl_workbook_96;
            }
        }

        /// <summary>
        /// Get an icon for the FolderBrowser buttons depending on the DPI.
        /// </summary>
        public static Image fbl_tree_buttons {
            get {
                // The resource names here are shortened to fbl_btns, while the property is named
                // fbl_tree_buttons.
                if (DPIUtils.DPI >= 192f)
                    return Images.fbl_btns_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.fbl_btns_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.fbl_btns_120;
                return Images.fbl_btns_96;
            }
        }

        /// <summary>
        /// Get an icon for the FolderBrowser CD depending on the DPI.
        /// </summary>
        public static Image fbl_cd {
            get {
                if (DPIUtils.DPI >= 192f)
                    return Images.fbl_cd_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.fbl_cd_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.fbl_cd_120;
                return Images.fbl_cd_96;
            }
        }

        /// <summary>
        /// Get an icon for the FolderBrowser Computer depending on the DPI.
        /// </summary>
        public static Image fbl_computer {
            get {
                if (DPIUtils.DPI >= 192f)
                    return Images.fbl_computer_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.fbl_computer_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.fbl_computer_120;
                return Images.fbl_computer_96;
            }
        }

        /// <summary>
        /// Get an icon for the FolderBrowser Local disk depending on the DPI.
        /// </summary>
        public static Image fbl_local {
            get {
                if (DPIUtils.DPI >= 192f)
                    return Images.fbl_local_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.fbl_local_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.fbl_local_120;
                return Images.fbl_local_96;
            }
        }

        /// <summary>
        /// Get an icon for the FolderBrowser Network depending on the DPI.
        /// </summary>
        public static Image fbl_network {
            get {
                if (DPIUtils.DPI >= 192f)
                    return Images.fbl_network_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.fbl_network_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.fbl_network_120;
                return Images.fbl_network_96;
            }
        }

        /// <summary>
        /// Get an icon for the FolderBrowser NetworkDrive depending on the DPI.
        /// </summary>
        public static Image fbl_networkdrive {
            get {
                if (DPIUtils.DPI >= 192f)
                    return Images.fbl_networkdrive_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.fbl_networkdrive_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.fbl_networkdrive_120;
                return Images.fbl_networkdrive_96;
            }
        }

        /// <summary>
        /// Get an icon for the FolderBrowser Removable depending on the DPI.
        /// </summary>
        public static Image fbl_removable {
            get {
                if (DPIUtils.DPI >= 192f)
                    return Images.fbl_removable_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.fbl_removable_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.fbl_removable_120;
                return Images.fbl_removable_96;
            }
        }

        /// <summary>
        /// Get an icon for the fdf_check button depending on the DPI.
        /// </summary>
        public static Image fdf_check {
            get {
                // The images for this property come from the fuzzy_table_checks set, so their
                // resource names do not follow the property name.
                if (DPIUtils.DPI >= 192f)
                    return Images.fuzzy_table_checks_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.fuzzy_table_checks_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.fuzzy_table_checks_120;
                return Images.fuzzy_table_checks_96;
            }
        }

        /// <summary>
        /// Get an icon for the worksheet button depending on the DPI.
        /// </summary>
        public static Image worksheet {
            get {
                // The worksheet, workbook, chart, macros, xtemplate and dialogbox getters all
                // share these four thresholds. Their images stay at a matching size at any one
                // DPI.
                if (DPIUtils.DPI >= 192f)
                    return Images.worksheet_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.worksheet_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.worksheet_120;
                return Images.worksheet_96;
            }
        }

        /// <summary>
        /// Get an icon for the workbook button depending on the DPI.
        /// </summary>
        public static Image workbook {
            get {
                if (DPIUtils.DPI >= 192f)
                    return Images.workbook_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.workbook_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.workbook_120;
                return Images.workbook_96;
            }
        }

        /// <summary>
        /// Get an icon for the chart button depending on the DPI.
        /// </summary>
        public static Image chart {
            get {
                if (DPIUtils.DPI >= 192f)
                    return Images.chart_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.chart_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.chart_120;
                return Images.chart_96;
            }
        }

        /// <summary>
        /// Get an icon for the macros button depending on the DPI.
        /// </summary>
        public static Image macros {
            get {
                if (DPIUtils.DPI >= 192f)
                    return Images.macros_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.macros_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.macros_120;
                return Images.macros_96;
            }
        }

        /// <summary>
        /// Get an icon for the xtemplate button depending on the DPI.
        /// </summary>
        public static Image xtemplate {
            get {
                if (DPIUtils.DPI >= 192f)
                    return Images.xtemplate_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.xtemplate_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.xtemplate_120;
                return Images.xtemplate_96;
            }
        }

        /// <summary>
        /// Get an icon for the dialogbox button depending on the DPI.
        /// </summary>
        public static Image dialogbox {
            get {
                if (DPIUtils.DPI >= 192f)
                    return Images.dialogbox_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.dialogbox_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.dialogbox_120;
                return Images.dialogbox_96;
            }
        }

        /// <summary>
        /// Get an icon for the arrow_right button depending on the DPI.
        /// </summary>
        public static Image arrow_right {
            get {
                // The arrow_right icon uses the standard four tiers. For example, 125 DPI returns
                // arrow_right_120.
                if (DPIUtils.DPI >= 192f)
                    return Images.arrow_right_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.arrow_right_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.arrow_right_120;
                return Images.arrow_right_96;
            }
        }

        /// <summary>
        /// Get an icon for the wm_pagesetup button depending on the DPI.
        /// </summary>
        public static Image wm_pagesetup {
            get {
                // Each wm_ getter uses the same four thresholds. At a given DPI all of these
                // toolbar icons come from one size tier.
                if (DPIUtils.DPI >= 192f)
                    return Images.wm_pagesetup_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.wm_pagesetup_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.wm_pagesetup_120;
                return Images.wm_pagesetup_96;
            }
        }

        /// <summary>
        /// Get an icon for the wm_print button depending on the DPI.
        /// </summary>
        public static Image wm_print {
            get {
                if (DPIUtils.DPI >= 192f)
                    return Images.wm_print_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.wm_print_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.wm_print_120;
                return Images.wm_print_96;
            }
        }

        /// <summary>
        /// Get an icon for the wm_sortza button depending on the DPI.
        /// </summary>
        public static Image wm_sortza {
            get {
                if (DPIUtils.DPI >= 192f)
                    return Images.wm_sortza_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.wm_sortza_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.wm_sortza_120;
                return Images.wm_sortza_96;
            }
        }

        /// <summary>
        /// Get an icon for the wm_sortaz button depending on the DPI.
        /// </summary>
        public static Image wm_sortaz {
            get {
                // The sort icons for A to Z and Z to A select their tier the same way. Both
                // directions therefore always appear at the same size.
                if (DPIUtils.DPI >= 192f)
                    return Images.wm_sortaz_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.wm_sortaz_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.wm_sortaz_120;
                return Images.wm_sortaz_96;
            }
        }

        /// <summary>
        /// Get an icon for the wm_search button depending on the DPI.
        /// </summary>
        public static Image wm_search {
            get {
                if (DPIUtils.DPI >= 192f)
                    return Images.wm_search_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.wm_search_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.wm_search_120;
                return Images.wm_search_96;
            }
        }

        /// <summary>
        /// Get an icon for the wm_save button depending on the DPI.
        /// </summary>
        public static Image wm_save {
            get {
                if (DPIUtils.DPI >= 192f)
                    return Images.wm_save_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.wm_save_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.wm_save_120;
                return Images.wm_save_96;
            }
        }

        /// <summary>
        /// Get an icon for the wm_saveas button depending on the DPI.
        /// </summary>
        public static Image wm_saveas {
            get {
                if (DPIUtils.DPI >= 192f)
                    return Images.wm_saveas_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.wm_saveas_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.wm_saveas_120;
                return Images.wm_saveas_96;
            }
        }

        /// <summary>
        /// Get an icon for the wm_rename button depending on the DPI.
        /// </summary>
        public static Image wm_rename {
            get {
                if (DPIUtils.DPI >= 192f)
                    return Images.wm_rename_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.wm_rename_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.wm_rename_120;
                return Images.wm_rename_96;
            }
        }

        /// <summary>
        /// Get an icon for the wm_open button depending on the DPI.
        /// </summary>
        public static Image wm_open {
            get {
                if (DPIUtils.DPI >= 192f)
                    return Images.wm_open_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.wm_open_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.wm_open_120;
                return Images.wm_open_96;
            }
        }

        /// <summary>
        /// Get an icon for the wm_new button depending on the DPI.
        /// </summary>
        public static Image wm_new {
            get {
                if (DPIUtils.DPI >= 192f)
                    return Images.wm_new_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.wm_new_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.wm_new_120;
                return Images.wm_new_96;
            }
        }

        /// <summary>
        /// Get an icon for the wm_delete button depending on the DPI.
        /// </summary>
        public static Image wm_delete {
            get {
                if (DPIUtils.DPI >= 192f)
                    return Images.wm_delete_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.wm_delete_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.wm_delete_120;
                return Images.wm_delete_96;
            }
        }

        /// <summary>
        /// Get an icon for the eyedropper button depending on the DPI.
        /// </summary>
        public static Image Eyedropper {
            get {
                // The eyedropper follows the four-tier order. For example, 120 DPI exactly passes
                // this test's fall-through and returns eyedropper_120.
                if (DPIUtils.DPI >= 192f)
                    return Images.eyedropper_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.eyedropper_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.eyedropper_120;
                return Images.eyedropper_96;
            }
        }

        /// <summary>
        /// Get an icon for the btn_home button depending on the DPI.
        /// </summary>
        public static Image Home {
            get {
                // The Home getter reads the btn_home images. At 144 to 191 DPI it returns
                // btn_home_144.
                if (DPIUtils.DPI >= 192f)
                    return Images.btn_home_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.btn_home_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.btn_home_120;
                return Images.btn_home_96;
            }
        }

        /// <summary>
        /// Get an icon for the checkbox button depending on the DPI.
        /// </summary>
        public static Image exCheckbox {
            get {
                // The exCheckbox getter takes the exCheckbox images, with the same four tiers as
                // the other button icons.
                if (DPIUtils.DPI >= 192f)
                    return Images.exCheckbox_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.exCheckbox_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.exCheckbox_120;
                return Images.exCheckbox_96;
            }
        }

        /// <summary>
        /// Get an icon for the BackupWarning button depending on the DPI.
        /// </summary>
        public static Image BackupWarning {
            get {
                // BackupWarning takes its images from the info_small_blue set, not from a resource
                // named after the warning. Changing those shared images also changes this icon.
                if (DPIUtils.DPI >= 192f)
                    return Images.info_small_blue_192;
                if (DPIUtils.DPI >= 144f)
                    return Images.info_small_blue_144;
                if (DPIUtils.DPI >= 120f)
                    return Images.info_small_blue_120;
                return Images.info_small_blue_96;
            }
        }
    }
}
