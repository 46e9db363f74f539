/*
 * Carries one commentary line from the engine to the stream: text, team colour, match minute and
 * event kind, plus the flashing parameters looked up from the event kind. A minute of -1 means no
 * minute is shown. Reset returns every field to its default so an instance can be refilled.
 */
using UnityEngine;

namespace Commentary
{
	public class CommentaryEngineToStream
	{
		private string mLabelText;
		private Color mTeamCol;
		/// <summary>
		/// -1 means no minute; CommentaryItem shows the minute only when it is 0 or more.
		/// </summary>
		private float mMinute = -1;
		private FXParam mFXParam;
		private CommentaryUtils.MatchEvent.Enumer mEventEnum = CommentaryUtils.MatchEvent.Enumer.NoEvent;

		public CommentaryEngineToStream(string nLabel, Color nBgCol, float nMin, CommentaryUtils.MatchEvent.Enumer nEventIdx)
		{
			this.mLabelText = nLabel;
			this.mTeamCol = nBgCol;
			this.mMinute = nMin;
			// Goes through SetEventEnum so the FX parameters are looked up together with the
			// event.
			this.SetEventEnum(nEventIdx);
		}
		
		/// <summary>
		/// This form keeps minute -1, event NoEvent and no FX parameters.
		/// </summary>
		public CommentaryEngineToStream(string nLabel, Color nBgCol)
		{
			this.mLabelText = nLabel;
			this.mTeamCol = nBgCol;
		}

        public string LabelText
        {
            get { return this.mLabelText; }
             set { this.mLabelText = value; }
		}
		
		public Color TeamCol
		{
			get { return this.mTeamCol; }
			set { this.mTeamCol = value; }
		}
		
		public float Minute
		{
			get { return this.mMinute; }
			set { this.mMinute = value; }
		}
		
		public FXParam FXParam
		{
            get { return mFXParam; }
			set { this.mFXParam = value; }
		}
		
		public CommentaryUtils.MatchEvent.Enumer EventEnum
		{
			get { return this.mEventEnum; }
		}

		~CommentaryEngineToStream()
		{
			this.mLabelText = null;
		}

		public void SetEventEnum(CommentaryUtils.MatchEvent.Enumer nEvent)
		{
			this.mEventEnum = nEvent;
			// FXParam stays null for events without a WithFX entry; otherwise it refers to the
			// dictionary's own FXParam object.
			this.mFXParam = CommentaryUtils.GetInstance().WithFX.ContainsKey(EventEnum) ? CommentaryUtils.GetInstance().WithFX[EventEnum] : null;
		}
		
		public void Reset()
		{
			this.mLabelText = string.Empty;
			this.mTeamCol = Color.white;
			this.mMinute = -1;
			this.mFXParam = null;
			this.mEventEnum = CommentaryUtils.MatchEvent.Enumer.NoEvent;
		}
	}
}
