/*
 * Declares four status values: unchecked, ready, updating and error.
 */
namespace SunriseLauncher.Models
{
    public enum State { Unchecked, Ready, Updating, Error }
}
