namespace GoogleMobileAds.Api
{
    // Specifies the user's gender for advertising purposes.
    public enum Gender
    {
        // Unspecified user gender.
        Unknown,

        // The user's gender is male.
        Male,

        // The user's gender is female.
        Female
    }
}
