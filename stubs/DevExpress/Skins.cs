// Stand-in for the DevExpress look-and-feel and skin parts the add-in uses: skin names, skin registration, the text border colour.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public static readonly UserLookAndFeel Default = new UserLookAndFeel();

        public string SkinName { get; set; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }
    }

    /// <summary>Component whose LookAndFeel is the application-wide default.</summary>
    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel(IContainer container)
        {
            container.Add(this);
        }

        public UserLookAndFeel LookAndFeel
        {
            get { return UserLookAndFeel.Default; }
        }
    }
}

namespace DevExpress.UserSkins
{
    /// <summary>Marks the assembly that carries the add-in family's skins.</summary>
    public class ABSkin2015
    {
    }
}

namespace DevExpress.Skins
{
    using DevExpress.LookAndFeel;

    public class SkinManager
    {
        public static readonly SkinManager Default = new SkinManager();
        private readonly List<Assembly> assemblies = new List<Assembly>();

        public void RegisterAssembly(Assembly assembly)
        {
            if (!assemblies.Contains(assembly))
                assemblies.Add(assembly);
        }
    }

    public class SkinBorder
    {
        public Color All { get; set; }
    }

    public class SkinElement
    {
        public SkinBorder Border { get; } = new SkinBorder { All = SystemColors.ControlDark };
    }

    /// <summary>The skin named by a look and feel; every element is drawn with the system border colour.</summary>
    public class Skin
    {
        public Skin(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public SkinElement this[string elementName]
        {
            get { return new SkinElement(); }
        }
    }

    public static class CommonSkins
    {
        public const string SkinTextBorder = "TextBorder";

        public static Skin GetSkin(UserLookAndFeel lookAndFeel)
        {
            return new Skin(lookAndFeel.SkinName);
        }
    }
}
