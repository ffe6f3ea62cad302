/*
 * Supplies the view models' shared property-change notification and default no-op navigation
 * hooks, of which only the two navigated callbacks are virtual.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Component.Contracts;
using Component.Contracts.Models;

namespace Component.HearingAidConnection.ViewModels;

public class BaseViewModel : INotifyPropertyChanged, INavigable
{
  public event PropertyChangedEventHandler? PropertyChanged;

  /// <summary>
  /// Compares with the type's default equality; on a match it returns false and raises nothing,
  /// otherwise it stores the value, runs onChanged, then raises PropertyChanged for the caller's
  /// property name.
  /// </summary>
  protected bool SetProperty<T>(ref T backingStore, T value, Action? onChanged = null,
    [CallerMemberName] string propertyName = "")
  {
    if (EqualityComparer<T>.Default.Equals(backingStore, value)) return false;

    backingStore = value;
    onChanged?.Invoke();
    OnPropertyChanged(propertyName);

    return true;
  }

  protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
  {
    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
  }

  public Task OnNavigatingTo(INavigationParameters parameters)
  {
    return Task.CompletedTask;
  }

  public virtual Task OnNavigatedTo(INavigationParameters parameters)
  {
    return Task.CompletedTask;
  }

  public Task OnNavigatingFrom(INavigationParameters parameters)
  {
    return Task.CompletedTask;
  }

  public virtual Task OnNavigatedFrom(INavigationParameters parameters)
  {
    return Task.CompletedTask;
  }
}
