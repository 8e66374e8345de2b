namespace TALLENEX.Applications.StruWalker.Controls.Profiles
{
    /// <summary>The section a part is made of, as its attributes name it.</summary>
    public class Profile
    {
        public Profile(string name, string sectionType)
        {
            Name = name;
            SectionType = sectionType;
        }

        public string Name { get; private set; }

        public string SectionType { get; private set; }

        /// <summary>The profile of a part ("Profile" and "Section Type" attributes); null for a part without a profile.</summary>
        public static Profile GetEntityProfile(Entity entity)
        {
            string name, sectionType;
            if (entity == null || !entity.GetAttribute("Profile", out name))
            {
                return null;
            }
            entity.GetAttribute("Section Type", out sectionType);
            return new Profile(name, sectionType);
        }
    }
}
