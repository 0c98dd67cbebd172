/*
 * Stores each level's progress and best score in PlayerPrefs under 1-based keys and keeps a copy
 * in the levels array. Awake loads levelNumbs entries, makes sure the first level has progress 0,
 * and writes the star thresholds for levels 1 to 20. Progress only rises through
 * saveLevelCompeletion, while reset writes the stored values back directly. setLevelScore records
 * a new best and turns a score into 0 to 3 stars against those thresholds.
 */
using UnityEngine;

namespace AlmeVik{
	/// <summary>
	/// One level's values as loaded: levelProgress is -1 when nothing is stored, and userScore is
	/// 0.
	/// </summary>
	[System.Serializable]
	public class LevelInfo {
		public int levelProgress;
		public int userScore;
	}
	
	public class LevelHandle : MonoBehaviour {
		public int levelNumbs;
		public static LevelHandle instance;
		public LevelInfo[] levels = null;
		private int counter;
		private string levelText = "Level";
		private string scoreText = "Score";
		private string userScoreText = "UserScore";

		void Awake(){
			instance = this;
			initLevel();
			setValues();
		}

		/// <summary>
		/// Rewritten on every Awake, so thresholds stored any other way are overwritten. Keys read
		/// like Score1Star1, which matches what getScore builds for star 1 of level index 0. Levels
		/// 3 to 20 get 0 for every tier, so any score of 0 or more earns 3 stars there.
		/// </summary>
		private void setValues(){
			PlayerPrefs.SetInt(scoreText + "1Star" + 1, 100);
			PlayerPrefs.SetInt(scoreText + "2Star" + 1, 150);
			PlayerPrefs.SetInt(scoreText + "3Star" + 1, 200);

			PlayerPrefs.SetInt(scoreText + "1Star" + 2, 150);
			PlayerPrefs.SetInt(scoreText + "2Star" + 2, 200);
			PlayerPrefs.SetInt(scoreText + "3Star" + 2, 300);

			PlayerPrefs.SetInt(scoreText + "1Star" + 3, 0);
			PlayerPrefs.SetInt(scoreText + "2Star" + 3, 0);
			PlayerPrefs.SetInt(scoreText + "3Star" + 3, 0);

			PlayerPrefs.SetInt(scoreText + "1Star" + 4, 0);
			PlayerPrefs.SetInt(scoreText + "2Star" + 4, 0);
			PlayerPrefs.SetInt(scoreText + "3Star" + 4, 0);

			PlayerPrefs.SetInt(scoreText + "1Star" + 5, 0);
			PlayerPrefs.SetInt(scoreText + "2Star" + 5, 0);
			PlayerPrefs.SetInt(scoreText + "3Star" + 5, 0);

			PlayerPrefs.SetInt(scoreText + "1Star" + 6, 0);
			PlayerPrefs.SetInt(scoreText + "2Star" + 6, 0);
			PlayerPrefs.SetInt(scoreText + "3Star" + 6, 0);

			PlayerPrefs.SetInt(scoreText + "1Star" + 7, 0);
			PlayerPrefs.SetInt(scoreText + "2Star" + 7, 0);
			PlayerPrefs.SetInt(scoreText + "3Star" + 7, 0);

			PlayerPrefs.SetInt(scoreText + "1Star" + 8, 0);
			PlayerPrefs.SetInt(scoreText + "2Star" + 8, 0);
			PlayerPrefs.SetInt(scoreText + "3Star" + 8, 0);

			PlayerPrefs.SetInt(scoreText + "1Star" + 9, 0);
			PlayerPrefs.SetInt(scoreText + "2Star" + 9, 0);
			PlayerPrefs.SetInt(scoreText + "3Star" + 9, 0);

			PlayerPrefs.SetInt(scoreText + "1Star" + 10, 0);
			PlayerPrefs.SetInt(scoreText + "2Star" + 10, 0);
			PlayerPrefs.SetInt(scoreText + "3Star" + 10, 0);

			PlayerPrefs.SetInt(scoreText + "1Star" + 11, 0);
			PlayerPrefs.SetInt(scoreText + "2Star" + 11, 0);
			PlayerPrefs.SetInt(scoreText + "3Star" + 11, 0);

			PlayerPrefs.SetInt(scoreText + "1Star" + 12, 0);
			PlayerPrefs.SetInt(scoreText + "2Star" + 12, 0);
			PlayerPrefs.SetInt(scoreText + "3Star" + 12, 0);

			PlayerPrefs.SetInt(scoreText + "1Star" + 13, 0);
			PlayerPrefs.SetInt(scoreText + "2Star" + 13, 0);
			PlayerPrefs.SetInt(scoreText + "3Star" + 13, 0);

			PlayerPrefs.SetInt(scoreText + "1Star" + 14, 0);
			PlayerPrefs.SetInt(scoreText + "2Star" + 14, 0);
			PlayerPrefs.SetInt(scoreText + "3Star" + 14, 0);

			PlayerPrefs.SetInt(scoreText + "1Star" + 15, 0);
			PlayerPrefs.SetInt(scoreText + "2Star" + 15, 0);
			PlayerPrefs.SetInt(scoreText + "3Star" + 15, 0);

			PlayerPrefs.SetInt(scoreText + "1Star" + 16, 0);
			PlayerPrefs.SetInt(scoreText + "2Star" + 16, 0);
			PlayerPrefs.SetInt(scoreText + "3Star" + 16, 0);

			PlayerPrefs.SetInt(scoreText + "1Star" + 17, 0);
			PlayerPrefs.SetInt(scoreText + "2Star" + 17, 0);
			PlayerPrefs.SetInt(scoreText + "3Star" + 17, 0);

			PlayerPrefs.SetInt(scoreText + "1Star" + 18, 0);
			PlayerPrefs.SetInt(scoreText + "2Star" + 18, 0);
			PlayerPrefs.SetInt(scoreText + "3Star" + 18, 0);

			PlayerPrefs.SetInt(scoreText + "1Star" + 19, 0);
			PlayerPrefs.SetInt(scoreText + "2Star" + 19, 0);
			PlayerPrefs.SetInt(scoreText + "3Star" + 19, 0);

			PlayerPrefs.SetInt(scoreText + "1Star" + 20, 0);
			PlayerPrefs.SetInt(scoreText + "2Star" + 20, 0);
			PlayerPrefs.SetInt(scoreText + "3Star" + 20, 0);
		}

		private void initLevel(){
			// Indexes run from 0 to levelNumbs-1, while the keys use index + 1.
			levels = new LevelInfo[levelNumbs];
			counter = 0;
			while(counter < levelNumbs){
				levels[counter] = new LevelInfo();
				levels[counter].levelProgress = PlayerPrefs.GetInt(levelText + (counter + 1), -1);
				levels[counter].userScore = PlayerPrefs.GetInt(userScoreText + (counter + 1), 0);
				counter++;
			}

			// Opens the first level on a fresh install. This reads levels[0], so levelNumbs must
			// be at least 1.
			if(getLevelCompletion(0) == -1){
				saveLevelCompeletion(0, 0);
			}
		}

		public int getLevelCompletion (int level) {
			return levels[level].levelProgress;
		}

		public void saveLevelCompeletion(int level, int complete){
			// Only a higher value is kept and saved at once; equal or lower ones are ignored.
			if ( levels[level].levelProgress < complete ){
				levels[level].levelProgress = complete;
				PlayerPrefs.SetInt(levelText + (level + 1), complete);
				PlayerPrefs.Save();
			}
		}

		public int getScore(int level, int star){
			return PlayerPrefs.GetInt(scoreText + star + "Star" + (level + 1), 0);
		}

		public int setLevelScore(int level, int score){
			//best score ?
			if(score > PlayerPrefs.GetInt(userScoreText + (level +1), 0)){
				PlayerPrefs.SetInt(userScoreText + (level + 1), score);
				levels[level].userScore = score;
			}

			// Thresholds are checked from the lowest up. For level index 0 (100, 150, 200), a
			// score of 170 passes 100 and 150 but not 200, so 2 is returned; 200 or more gives 3.
			if(score < getScore(level, 1))
				return 0;
			if(score < getScore(level, 2))
				return 1;
			if(score < getScore(level, 3))
				return 2;

			return 3;
		}

		public void reset(){
			// Writes -1 directly because saveLevelCompeletion only raises values and could not
			// lower them. The call at the end then lifts the first level back to 0 and saves.
			counter = 0;
			while(counter < levelNumbs){
				PlayerPrefs.SetInt(levelText + (counter + 1), -1);
				levels[counter].levelProgress = -1;

				PlayerPrefs.SetInt(userScoreText + (counter + 1), 0);
				levels[counter].userScore = 0;
				counter++;
			}

			//level first allow to play
			saveLevelCompeletion(0, 0);
		}
	}
}
