using Svelto.DataStructures;
using Svelto.IoC;
using UnityEngine;

internal sealed class SurrenderVoteView : MonoBehaviour
{
	public GameObject panel;

	public GameObject voteButtons;

	public GameObject timerRoot;

	public UILabel timerLabel;

	public UISprite[] voteSprites = new UISprite[0];

	public Color surrenderColor = Color.green;

	public Color continueColor = Color.red;

	public Color pendingColor = Color.grey;

	[Inject]
	internal SurrenderVoteController controller { private get; set; }

	private void Start()
	{
		controller.BindView(this);
		Hide();
	}

	private void OnDestroy()
	{
		controller.UnbindView(this);
	}

	public void Show(int initiator)
	{
		panel.SetActive(true);
		if (voteButtons != null)
		{
			voteButtons.SetActive(true);
		}
	}

	public void Hide()
	{
		panel.SetActive(false);
		if (timerRoot != null)
		{
			timerRoot.SetActive(false);
		}
	}

	public void ShowTimer()
	{
		if (timerRoot != null)
		{
			timerRoot.SetActive(true);
		}
	}

	public void UpdateTimer(double remaining)
	{
		if (timerLabel != null)
		{
			timerLabel.text = Mathf.CeilToInt((float)remaining).ToString();
		}
	}

	public void UpdateVotes(FasterList<bool> votes, int playerCount)
	{
		for (int i = 0; i < voteSprites.Length; i++)
		{
			voteSprites[i].gameObject.SetActive(i < playerCount);
			if (i < votes.Count)
			{
				voteSprites[i].color = ((!votes[i]) ? continueColor : surrenderColor);
			}
			else
			{
				voteSprites[i].color = pendingColor;
			}
		}
	}

	public void PlayerVoted()
	{
		if (voteButtons != null)
		{
			voteButtons.SetActive(false);
		}
	}
}
