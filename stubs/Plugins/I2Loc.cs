// A plain, small stand-in for I2 Localization (an asset-store plug-in that can't be had here), written
// from the game's calls. There are no translations: a term stands for itself.

namespace I2.Loc
{
    public struct LocalizedString
    {
        public LocalizedString(string term)
        {
            Term = term;
        }

        /// <summary>The term; with no translations it is also the text shown.</summary>
        public string Term { get; }

        public static implicit operator LocalizedString(string term)
        {
            return new LocalizedString(term);
        }

        public static implicit operator string(LocalizedString localized)
        {
            return localized.Term;
        }

        public override string ToString()
        {
            return Term;
        }
    }
}
