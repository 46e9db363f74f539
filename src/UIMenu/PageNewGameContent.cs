/*
 * Drives the new-game character creator, a row of step panels where the user names the player and
 * picks country, skin, hair, face shapes, height and build. Every change is applied live to the
 * shared player model and stored in a MainPlayerCreationData. Next and Back move between panels
 * and raise OnStepChange. Next on the last panel writes the data into the management data, signs a
 * first contract with the tutorial team and changes the FSM state. Back on the first panel cancels
 * to the main menu. ResetLocals puts the defaults back on the model, the data and the sliders at
 * start and on each later activation.
 */
using FootballManagement;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UIMenu
{
	public class PageNewGameContent : IMenuContent
	{
		public const int PAGE_IDX_NAME = 0;

		public const int PAGE_IDX_COUNTRY = 1;

		public const int PAGE_IDX_HEAD_FEAT = 2;

		public const int PAGE_IDX_BODY_FEAT = 3;

		/// <summary>
		/// Duration passed to every face and body blend-shape transition.
		/// </summary>
		private const float BS_DURATION = 0.5f;

		[SerializeField]
		private GameObject[] stepToSetPlayer;

		[SerializeField]
		private UIPopupGrid nationSelectedField;

		/// <summary>
		/// The prev* fields hold the last slider step so a change can play a left or right slide
		/// sound; they do not decide whether the model is updated.
		/// </summary>
		private int prevEyeIdx;

		private int prevJawIdx;

		private int prevNoseIdx;

		private int prevHairIdx;

		private int prevWeightIdx;

		private float prevHeightValue;

		[SerializeField]
		private UIOptionSelector skinSelector;

		[SerializeField]
		private UISlider hairsSlider;

		[SerializeField]
		private UISlider eyesSlider;

		[SerializeField]
		private UISlider nosesSlider;

		[SerializeField]
		private UISlider mouthsSlider;

		[SerializeField]
		private UISlider heightSlider;

		[SerializeField]
		private UISlider weightSlider;

		/// <summary>
		/// Sound tags are hash codes of the slide-sound names, set in the constructor; Dx plays
		/// when a value rises, Sx when it falls.
		/// </summary>
		private int sliderSndTagSx;

		private int sliderSndTagDx;

		private MainPlayerCreationData mMainPlayer;

		/// <summary>
		/// Head blend-shape names grouped by EYE_ID, JAW_ID and NOSE_ID; slider step n picks entry
		/// n-1, and step 0 means no shape.
		/// </summary>
		private Dictionary<string, List<string>> mHeadBlendshapes;

		/// <summary>
		/// Body blend-shape names; the weight slider's middle step means no shape, see
		/// OnWeightValueChange.
		/// </summary>
		private List<string> mBodyBlendshapes;

		private readonly string EYE_ID;

		private readonly string JAW_ID;

		private readonly string NOSE_ID;

		/// <summary>
		/// Hair slider step i selects HAIR_TYPE[i], so the list order is the slider order and it
		/// needs an entry for every slider step.
		/// </summary>
		private readonly List<string> HAIR_TYPE;

		private int currStep;

		public int CurrentStep => currStep;

		public event Action OnNewGameStart;

		public event Action OnNewGameEnd;

		public event Action OnNewGameComplete;

		public event Action OnNewGameCancel;

		public event Action OnNameSet;

		public event Action OnSurnameSet;

		public event Action OnNumberSet;

		public event Action OnSkinSet;

		public event Action OnCountrySet;

		public event Action OnHairsSet;

		public event Action OnEyesSet;

		public event Action OnNoseSet;

		public event Action OnMouthSet;

		public event Action OnHeightSet;

		public event Action OnWeightSet;

		public event Action<int> OnStepChange;

		/// <summary>
		/// The readonly group ids are read from StaticConf here, once per instance.
		/// </summary>
		public PageNewGameContent()
		{
			sliderSndTagSx = "slideSX".GetHashCode();
			sliderSndTagDx = "slideDX".GetHashCode();
			EYE_ID = StaticConf.Player.Blendshapes.Head.GroupIds.Eye;
			JAW_ID = StaticConf.Player.Blendshapes.Head.GroupIds.Jaw;
			NOSE_ID = StaticConf.Player.Blendshapes.Head.GroupIds.Nose;
			List<string> hairTypes = new List<string>();
			hairTypes.Add("style_02");
			hairTypes.Add("style_01");
			hairTypes.Add("default");
			hairTypes.Add("style_03");
			hairTypes.Add("none");
			hairTypes.Add("style_04");
			hairTypes.Add("style_05");
			HAIR_TYPE = hairTypes;
		}

		/// <summary>
		/// Each Raise helper checks for subscribers first, so raising an event nobody listens to
		/// does nothing.
		/// </summary>
		private void RaiseOnNewGameStart()
		{
			if (this.OnNewGameStart != null)
			{
				this.OnNewGameStart();
			}
		}

		private void RaiseOnNewGameEnd()
		{
			if (this.OnNewGameEnd != null)
			{
				this.OnNewGameEnd();
			}
		}

		private void RaiseOnNewGameComplete()
		{
			if (this.OnNewGameComplete != null)
			{
				this.OnNewGameComplete();
			}
		}

		private void RaiseOnNewGameCancel()
		{
			if (this.OnNewGameCancel != null)
			{
				this.OnNewGameCancel();
			}
		}

		private void RaiseOnNameSet()
		{
			if (this.OnNameSet != null)
			{
				this.OnNameSet();
			}
		}

		private void RaiseOnSurnameSet()
		{
			if (this.OnSurnameSet != null)
			{
				this.OnSurnameSet();
			}
		}

		private void RaiseOnNumberSet()
		{
			if (this.OnNumberSet != null)
			{
				this.OnNumberSet();
			}
		}

		private void RaiseOnSkinSet()
		{
			if (this.OnSkinSet != null)
			{
				this.OnSkinSet();
			}
		}

		private void RaiseOnCountrySet()
		{
			if (this.OnCountrySet != null)
			{
				this.OnCountrySet();
			}
		}

		private void RaiseOnHairsSet()
		{
			if (this.OnHairsSet != null)
			{
				this.OnHairsSet();
			}
		}

		private void RaiseOnEyesSet()
		{
			if (this.OnEyesSet != null)
			{
				this.OnEyesSet();
			}
		}

		private void RaiseOnNoseSet()
		{
			if (this.OnNoseSet != null)
			{
				this.OnNoseSet();
			}
		}

		private void RaiseOnMouthSet()
		{
			if (this.OnMouthSet != null)
			{
				this.OnMouthSet();
			}
		}

		private void RaiseOnHeightSet()
		{
			if (this.OnHeightSet != null)
			{
				this.OnHeightSet();
			}
		}

		private void RaiseOnWeightSet()
		{
			if (this.OnWeightSet != null)
			{
				this.OnWeightSet();
			}
		}

		private void RaiseOnStepChange(int step)
		{
			if (this.OnStepChange != null)
			{
				this.OnStepChange(step);
			}
		}

		protected override void InternalUnLoadTexture()
		{
			AtlasLoader.UnloadContent("PageNewGameContent");
		}

		protected override void InternalLoadTexture()
		{
			AtlasLoader.LoadContent("PageNewGameContent", new Action(OnTextureLoadRequestCompleted));
		}

		protected override void InternalInitialize()
		{
			SubscribeValuesChange();
			mHeadBlendshapes = PlayerBlendshapeManager.Instance.GetHeadBlendshapesGroups();
			mBodyBlendshapes = PlayerBlendshapeManager.Instance.GetBodyBlendshapes();
		}

		protected override void InternalStart()
		{
			InitLocals();
		}

		protected override void InternalActivate()
		{
			// mMainPlayer is created by InitLocals; until then there is nothing to reset.
			if (mMainPlayer != null)
			{
				ResetLocals();
			}
			// A new management game is made here unless one was just made because no save existed;
			// completing the creation clears that flag.
			if (!ManagementGameInitializer.justCreatedNewGameCauseNoSaveExisted)
			{
				ManagementGameInitializer.NewGame(1);
			}
			RaiseOnNewGameStart();
			base.gameObject.SetActive(true);
		}

		protected override void InternalDeactivate()
		{
			base.gameObject.SetActive(false);
		}

		protected override void RegisterMenuContentId()
		{
			if (contentIdName == string.Empty)
			{
				contentIdName = "PageNewGameContent";
			}
			contentId = contentIdName.GetHashCode();
		}

		private void InitLocals()
		{
			mMainPlayer = new MainPlayerCreationData();
			// Always starts on the first panel, so stepToSetPlayer needs at least one entry.
			currStep = 0;
			stepToSetPlayer[currStep].SetActive(true);
			ResetLocals();
		}

		private void SubscribeValuesChange()
		{
			skinSelector.OnSelectionChange += HandleOnSkinChange;
		}

		private void UnsubscribeOnValueChanges()
		{
			skinSelector.OnSelectionChange -= HandleOnSkinChange;
		}

		public override void Dealloc()
		{
			mMainPlayer = null;
			stepToSetPlayer = null;
			nationSelectedField = null;
			UnsubscribeOnValueChanges();
			base.Dealloc();
		}

		public void OnNextButtonPressed()
		{
			PlayClick();
			// With 4 panels, presses on steps 0, 1 and 2 advance, and a press on step 3 finishes
			// the creation.
			if (currStep < stepToSetPlayer.Length - 1)
			{
				stepToSetPlayer[currStep].SetActive(false);
				currStep++;
				stepToSetPlayer[currStep].SetActive(true);
				RaiseOnStepChange(currStep);
				return;
			}
			// Order: data saved, flag cleared, completion raised, panel reset to 0, then goToState
			// raises OnNewGameEnd and changes state.
			FinishMainPlayerCreation(mMainPlayer);
			ManagementGameInitializer.justCreatedNewGameCauseNoSaveExisted = false;
			RaiseOnNewGameComplete();
			stepToSetPlayer[currStep].SetActive(false);
			currStep = 0;
			stepToSetPlayer[currStep].SetActive(true);
			goToState("new_game_menu_init");
		}

		public void OnBackButtonPressed()
		{
			GameFXManager.Instance.Play("backClick");
			if (currStep > 0)
			{
				stepToSetPlayer[currStep].SetActive(false);
				currStep--;
				stepToSetPlayer[currStep].SetActive(true);
				RaiseOnStepChange(currStep);
			}
			else
			{
				RaiseOnNewGameCancel();
				goToState("main_menu");
			}
		}

		private void goToState(string nextState)
		{
			RaiseOnNewGameEnd();
			// Colliders are turned off before the FSM switch so no menu input is taken during the
			// change of state.
			UIController.Menu.DisableUIColliders();
			FSM.Instance.ChangeState(nextState);
		}

		public void setName()
		{
			// Reads the input that fired the callback. An empty entry is rejected and the box is
			// rewritten with the stored name, so it never stays empty.
			if (!UIInput.current.value.Equals(mMainPlayer.name))
			{
				if (!string.IsNullOrEmpty(UIInput.current.value))
				{
					mMainPlayer.name = UIInput.current.value;
					RaiseOnNameSet();
				}
				UIInput.current.value = mMainPlayer.name.ToString();
			}
		}

		public void setLastName()
		{
			if (!UIInput.current.value.Equals(mMainPlayer.surname))
			{
				if (!string.IsNullOrEmpty(UIInput.current.value))
				{
					mMainPlayer.surname = UIInput.current.value;
					// The shirt shows the upper-cased surname with the current number.
					PlayerManager.Instance.ShirtName.SetShirtName(mMainPlayer.surname.ToUpper(), mMainPlayer.shirtNum.ToString());
					RaiseOnSurnameSet();
				}
				UIInput.current.value = mMainPlayer.surname.ToString();
			}
		}

		public void setShirtNum()
		{
			// Only text made of digits with a value above 0 is kept: "7" sets 7, while "0", "-5"
			// or "ab" leave shirtNum as it was, and the box shows it again.
			if (!UIInput.current.value.Equals(mMainPlayer.shirtNum.ToString()))
			{
				if (!string.IsNullOrEmpty(UIInput.current.value) && isAValidInt(UIInput.current.value))
				{
					int shirtNum = Convert.ToInt32(UIInput.current.value);
					if (shirtNum > 0)
					{
						mMainPlayer.shirtNum = shirtNum;
						PlayerManager.Instance.ShirtName.SetShirtName(mMainPlayer.surname.ToUpper(), mMainPlayer.shirtNum.ToString());
						RaiseOnNumberSet();
					}
				}
				UIInput.current.value = mMainPlayer.shirtNum.ToString();
			}
		}

		/// <summary>
		/// Copies the creation data into the main player's PlayerData and rebuilds its references.
		/// It then looks up the tutorial team with the LoadTeamsAsset reaction; if that is still
		/// null it logs and skips the first contract.
		/// </summary>
		private void FinishMainPlayerCreation(MainPlayerCreationData nData)
		{
			ManagementDataManager managementDataManager = ManagementDataManager.GetInstance();
			PlayerData data = managementDataManager.MainPlayer.Data;
			data.CompleteMainPlayerCreation(mMainPlayer);
			managementDataManager.MainPlayer.InitReferences();
			Team tutorialTeam = managementDataManager.GetTeamById(StaticConf.Management.Team.TutorialPlayerTeamId, TeamNotFoundReaction.LoadTeamsAsset);
			if (tutorialTeam == null)
			{
				Debug.Log("Can't find team");
				return;
			}
			MainPlayerGeneration.MainPlayerFirstContract(tutorialTeam);
		}

		public void OnNationsGridValueChange()
		{
			PlayClick();
			UIFlagElems flagElem = nationSelectedField.Selected.GetComponent<UIFlagElems>();
			// Country is stored as the hash code of the selected flag's ID string.
			mMainPlayer.countryId = flagElem.ID.GetHashCode();
			RaiseOnCountrySet();
		}

		private void HandleOnSkinChange()
		{
			PlayClick();
			// Skin is the selected object's name, applied to the model at once.
			mMainPlayer.skinColor = skinSelector.GetSelectedObject().name;
			PlayerManager.Instance.Skin.SetPlayerSkin(mMainPlayer.skinColor);
			RaiseOnSkinSet();
		}

		public void OnHairsValueChanged()
		{
			// Maps the 0..1 slider value to a step: with 7 steps, step = 1/6, and a value of 0.5
			// gives round(3) = 3, so HAIR_TYPE[3].
			float step = 1f / (hairsSlider.numberOfSteps - 1);
			int hairIdx = Mathf.RoundToInt(hairsSlider.value / step);
			if (hairIdx != prevHairIdx)
			{
				// The sound direction comes from comparing the new index with the previous one.
				int tagId = ((prevHairIdx < hairIdx) ? sliderSndTagDx : sliderSndTagSx);
				GameFXManager.Instance.Play(tagId);
				prevHairIdx = hairIdx;
			}
			mMainPlayer.hairStyle = HAIR_TYPE[hairIdx];
			PlayerManager.Instance.Hair.SetPlayerHair(mMainPlayer.hairStyle, mMainPlayer.hairColor);
			RaiseOnHairsSet();
		}

		public void OnEyesValueChanged()
		{
			float step = 1f / (eyesSlider.numberOfSteps - 1);
			int eyeIdx = Mathf.RoundToInt(eyesSlider.value / step);
			if (eyeIdx != prevEyeIdx)
			{
				int tagId = ((prevEyeIdx < eyeIdx) ? sliderSndTagDx : sliderSndTagSx);
				GameFXManager.Instance.Play(tagId);
				prevEyeIdx = eyeIdx;
			}
			// Step 0 means no eye shape; step n uses the (n-1)th eye shape, so the slider has one
			// more step than the group has shapes.
			mMainPlayer.eyesType = ((eyeIdx == 0) ? "Zero_ID" : mHeadBlendshapes[EYE_ID][eyeIdx - 1]);
			PlayerManager.Instance.Look.BlendToShapeEyes(mMainPlayer.eyesType, BS_DURATION);
			RaiseOnEyesSet();
		}

		public void OnNoseValueChanged()
		{
			float step = 1f / (nosesSlider.numberOfSteps - 1);
			int noseIdx = Mathf.RoundToInt(nosesSlider.value / step);
			if (noseIdx != prevNoseIdx)
			{
				int tagId = ((prevNoseIdx < noseIdx) ? sliderSndTagDx : sliderSndTagSx);
				GameFXManager.Instance.Play(tagId);
				prevNoseIdx = noseIdx;
			}
			// Same mapping as the eyes, over the nose group.
			mMainPlayer.noseType = ((noseIdx == 0) ? "Zero_ID" : mHeadBlendshapes[NOSE_ID][noseIdx - 1]);
			PlayerManager.Instance.Look.BlendToShapeNose(mMainPlayer.noseType, BS_DURATION);
			RaiseOnNoseSet();
		}

		public void OnMouthValueChanged()
		{
			float step = 1f / (mouthsSlider.numberOfSteps - 1);
			int jawIdx = Mathf.RoundToInt(mouthsSlider.value / step);
			if (jawIdx != prevJawIdx)
			{
				int tagId = ((prevJawIdx < jawIdx) ? sliderSndTagDx : sliderSndTagSx);
				GameFXManager.Instance.Play(tagId);
				prevJawIdx = jawIdx;
			}
			// The mouth slider drives the jaw group, with the same step-0-is-neutral mapping.
			mMainPlayer.jawType = ((jawIdx == 0) ? "Zero_ID" : mHeadBlendshapes[JAW_ID][jawIdx - 1]);
			PlayerManager.Instance.Look.BlendToShapeJaw(mMainPlayer.jawType, BS_DURATION);
			RaiseOnMouthSet();
		}

		public void OnHeightValueChange()
		{
			// Height is continuous: the raw 0..1 value drives the model and is converted to
			// centimeters for the data.
			if (heightSlider.value != prevHeightValue)
			{
				int tagId = ((prevHeightValue < heightSlider.value) ? sliderSndTagDx : sliderSndTagSx);
				GameFXManager.Instance.Play(tagId);
				prevHeightValue = heightSlider.value;
			}
			PlayerManager.Instance.Height.SetPlayerHeight(heightSlider.value);
			mMainPlayer.height = StaticConf.Player.HeightNormalizedScaleToCentimeters(heightSlider.value);
			RaiseOnHeightSet();
		}

		public void OnWeightValueChange()
		{
			float step = 1f / (weightSlider.numberOfSteps - 1);
			int weightIdx = Mathf.RoundToInt(weightSlider.value / step);
			if (weightIdx != prevWeightIdx)
			{
				int tagId = ((prevWeightIdx < weightIdx) ? sliderSndTagDx : sliderSndTagSx);
				GameFXManager.Instance.Play(tagId);
				prevWeightIdx = weightIdx;
			}
			// The middle step is the neutral body; steps below it use shapes directly and steps
			// above skip one index. With 5 steps the middle is 2: steps 0 and 1 use shapes 0 and
			// 1, step 2 is "Zero_ID", and steps 3 and 4 use shapes 2 and 3.
			int middleStep = Mathf.FloorToInt(weightSlider.numberOfSteps / 2f);
			if (weightIdx < middleStep)
			{
				mMainPlayer.muscles = mBodyBlendshapes[weightIdx];
			}
			else
			{
				if (weightIdx == middleStep)
				{
					mMainPlayer.muscles = "Zero_ID";
				}
				else
				{
					mMainPlayer.muscles = mBodyBlendshapes[weightIdx - 1];
				}
			}
			PlayerManager.Instance.Look.BlendToShapeBody(mMainPlayer.muscles, BS_DURATION);
			RaiseOnWeightSet();
		}

		private void ResetLocals()
		{
			mMainPlayer.name = "Name";
			mMainPlayer.surname = "Last Name";
			// Country and skin defaults come from whatever the flag grid and skin selector
			// currently have selected, not from fixed values.
			mMainPlayer.countryId = ManagementDataManager.GetInstance().GetCountryByFullId(nationSelectedField.Selected.name).Data.HashCode;
			mMainPlayer.shirtNum = 10;
			mMainPlayer.eyesColor = Color.green;
			mMainPlayer.hairColor = Color.black;
			mMainPlayer.skinColor = skinSelector.GetSelectedObject().name;
			mMainPlayer.hairStyle = HAIR_TYPE[0];
			mMainPlayer.eyesType = "Zero_ID";
			mMainPlayer.noseType = "Zero_ID";
			mMainPlayer.jawType = "Zero_ID";
			mMainPlayer.height = StaticConf.Player.HeightNormalizedScaleToCentimeters(0.5f);
			mMainPlayer.muscles = "Zero_ID";
			PlayerManager.Instance.ShirtName.SetShirtName(mMainPlayer.surname.ToUpper(), mMainPlayer.shirtNum.ToString());
			PlayerManager.Instance.Skin.SetPlayerSkin(mMainPlayer.skinColor);
			PlayerManager.Instance.Hair.SetPlayerHair(mMainPlayer.hairStyle, mMainPlayer.hairColor);
			PlayerManager.Instance.Look.SetImmediateEyes(mMainPlayer.eyesType);
			PlayerManager.Instance.Look.SetImmediateNose(mMainPlayer.noseType);
			PlayerManager.Instance.Look.SetImmediateJaw(mMainPlayer.jawType);
			PlayerManager.Instance.Height.SetPlayerHeight(heightSlider.value);
			PlayerManager.Instance.Look.SetImmediateBody(mMainPlayer.muscles);
			// Each prev index is set to match the slider position set next to it, so later
			// comparisons start from the defaults.
			prevHairIdx = 0;
			hairsSlider.value = 0f;
			prevEyeIdx = 0;
			eyesSlider.value = 0f;
			prevNoseIdx = 0;
			nosesSlider.value = 0f;
			prevJawIdx = 0;
			mouthsSlider.value = 0f;
			// numberOfSteps / 2 is the weight middle step, matching value 0.5 and the neutral
			// body: with 5 steps, 5 / 2 = 2 and round(0.5 / 0.25) = 2.
			prevWeightIdx = weightSlider.numberOfSteps / 2;
			weightSlider.value = 0.5f;
			prevHeightValue = (heightSlider.value = 0.5f);
		}

		public void PlayOpenGrid()
		{
		}

		public void PlayCloseGrid()
		{
		}

		public void PlayOnThumbPressed()
		{
			PlayClick();
		}

		/// <summary>
		/// True only if every character is 0 to 9; an empty string also returns true, which is why
		/// setShirtNum checks for empty first.
		/// </summary>
		public static bool isAValidInt(string iText)
		{
			char[] chars = iText.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				if (chars[i] > '9' || chars[i] < '0')
				{
					return false;
				}
			}
			return true;
		}
	}
}
