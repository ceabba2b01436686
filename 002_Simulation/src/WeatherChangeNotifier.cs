/*
 * Keeps the current weather and notifies subscribers on every set. Subscribe fires the whole
 * event, so all existing subscribers are notified again, and an empty default handler keeps the
 * event from ever being null when invoked.
 */
using System;

internal sealed class WeatherChangeNotifier
{
    public WeatherChangeNotifier()
    {
    }

    public void SetWeather(WeatherType a)
    {
        currentWeather = a;
        weatherChanged(currentWeather);
    }

    public void Subscribe(Action<WeatherType> a)
    {
        weatherChanged += a;
        weatherChanged(currentWeather);
    }

    public void Unsubscribe(Action<WeatherType> a)
    {
        weatherChanged -= a;
    }

    private WeatherType currentWeather;

    private event Action<WeatherType> weatherChanged = delegate (WeatherType a)
    {
    };
}
