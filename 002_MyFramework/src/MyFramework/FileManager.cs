/*
 * Awake stores this component as the MonoSingleton instance for later lookups.
 */
namespace MyFramework
{
    public class FileManager : MonoSingleton<FileManager>
    {
        void Awake()
        {
            instance=this;
        }
    }
}
