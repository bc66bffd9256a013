using Belrador.MVVM.Commands;

namespace Belrador.MVVM.Modules.FileCommands
{
    /// <summary>
    /// The file commands a file view binds to.
    /// </summary>
    public interface IFileCommands
    {
        BelradorCommand LoadCommand { get; }

        BelradorCommand LoadDefaultCommand { get; }

        BelradorCommand NewFileCommand { get; }

        BelradorCommand SaveCommand { get; }

        BelradorCommand SaveDefaultCommand { get; }

        BelradorCommand SaveToCurrentFileCommand { get; }
    }
}
