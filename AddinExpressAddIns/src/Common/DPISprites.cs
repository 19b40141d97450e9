using AddinExpress.AddIns.Styles;

namespace AddinExpress.AddIns.Common
{
    /// <summary>
    /// Button images of the shared library as sprite sets, one image per scale; each set is built
    /// once, on first use.
    /// </summary>
    public static class DPISprites
    {
        private static SpriteSet _key;
        private static SpriteSet _keyRed;
        private static SpriteSet _help;

        public static SpriteSet Key
        {
            get { return _key ?? (_key = create(Images.btn_key_96, Images.btn_key_120, Images.btn_key_144, Images.btn_key_192)); }
        }

        /// <summary>
        /// The key shown when no trial days are left.
        /// </summary>
        public static SpriteSet KeyRed
        {
            get { return _keyRed ?? (_keyRed = create(Images.btn_key_red_96, Images.btn_key_red_120, Images.btn_key_red_144, Images.btn_key_red_192)); }
        }

        public static SpriteSet Help
        {
            get { return _help ?? (_help = create(Images.btn_help_96, Images.btn_help_120, Images.btn_help_144, Images.btn_help_192)); }
        }

        private static SpriteSet create(System.Drawing.Bitmap i96, System.Drawing.Bitmap i120, System.Drawing.Bitmap i144, System.Drawing.Bitmap i192)
        {
            SpriteSet set = new SpriteSet();
            set.Sprite100 = i96;
            set.Sprite125 = i120;
            set.Sprite150 = i144;
            set.Sprite200 = i192;
            return set;
        }
    }
}
