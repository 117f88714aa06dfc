/*
 * Declares an empty internal class with no members.
 */
using Newtonsoft.Json;

namespace torsaTro.Models
{
    class clsBdList
    {
    }
}
