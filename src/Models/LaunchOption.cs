/*
 * A runnable entry and its arguments, shown in lists by its Name.
 */
namespace SunriseLauncher.Models;

public class LaunchOption
{
    public string Name { get; set; }
    public string Path { get; set; }
    public string Args { get; set; }

    public override string ToString() => Name;
}
