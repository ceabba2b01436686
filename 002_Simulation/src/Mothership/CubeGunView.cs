/*
 * Shows the player's remaining cube count in an NGUI label; on Start the view hands itself to the
 * injected presenter, which then pushes counts back through SetNumCubesLeft.
 */
using UnityEngine;
using Svelto.IoC;
using Svelto.ServiceLayer;

namespace Mothership 
{
	internal class CubeGunView : MonoBehaviour 
	{
		public UILabel cubeCountLabel;

		[Inject]
		internal CubeGunPresenter cubeGunPresenter
		{
			private get
			{
				return _cubeGunPresenter;
			}
			set
			{
				_cubeGunPresenter = value;
			}	
		}
		CubeGunPresenter _cubeGunPresenter;
	
		[Inject]
		internal CubeSelectionModel selectedCube
		{
			private get
			{
				return _selectedCube;
			}
			set
			{
				_selectedCube = value;
			}	
		}
		CubeSelectionModel _selectedCube;
		
		void Start() 
		{
			// Registers this view with the presenter, so injection must have set the presenter
			// before Unity calls Start.
			cubeGunPresenter.Init(this);
		}
	
		//get feedback --> UI
		public void SetNumCubesLeft(uint value)
		{
			cubeCountLabel.text = value.ToString ();
		}
	}
}
