/*
 * Lists license editions, with zero meaning no edition is set.
 */
namespace Licensing
{
    enum LicenseEdition
    {
        NotSet = 0,
        Desktop = 1,
        Server = 2
    }
}
