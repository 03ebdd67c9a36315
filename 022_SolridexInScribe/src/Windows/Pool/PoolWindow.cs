using System.Windows;

namespace Solridex.InScribe.Windows.Pool;

/// <summary>
/// The pool window the main window keeps a reference to; no caller opens it yet.
/// </summary>
public class PoolWindow : Window
{
  public PoolWindow()
  {
    Title = "Pool";
  }
}
