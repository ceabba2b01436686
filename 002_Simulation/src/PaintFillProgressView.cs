using UnityEngine;

internal sealed class PaintFillProgressView : MonoBehaviour
{
	public UISlider progressBar;

	private int _numberOfSteps;

	private int _currentStep;

	public void ShowProgressBar(int numberOfSteps)
	{
		_numberOfSteps = numberOfSteps;
		_currentStep = 0;
		progressBar.gameObject.SetActive(true);
		UpdateProgress();
	}

	public void StepForward()
	{
		if (_currentStep < _numberOfSteps)
		{
			_currentStep++;
		}
		UpdateProgress();
	}

	public void StepBackward()
	{
		if (_currentStep > 0)
		{
			_currentStep--;
		}
		UpdateProgress();
	}

	public void ClearProgressBar()
	{
		_numberOfSteps = 0;
		_currentStep = 0;
		progressBar.value = 0f;
		progressBar.gameObject.SetActive(false);
	}

	private void UpdateProgress()
	{
		progressBar.value = (_numberOfSteps <= 0) ? 0f : ((float)_currentStep / (float)_numberOfSteps);
	}
}
