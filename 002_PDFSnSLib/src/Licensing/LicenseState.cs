/*
 * Lists license states; zero means unset, and each other value differs.
 */
namespace Licensing
{
    enum LicenseState
    {
        NotSet = 0,
        Trial = 1,
        TrialExpired = 2,
        Activated = 3,
        IgnoreLicense = 4,
        Licensed = 5
    }
}
