namespace CupCountry
{
    /// <summary>
    /// The sides of a nation-war battle, named as the nation-war files name them; they are the
    /// battle sides of ESide (the attacker is red, the defender blue).
    /// </summary>
    public static class ESide
    {
        public const global::ESide SIDE_Red = global::ESide.SIDE_Red;
        public const global::ESide SIDE_Blue = global::ESide.SIDE_Blue;
    }
}
