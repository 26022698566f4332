/*
 * On enable, steps through level numbers from currentLevel upward, turns each into an
 * outer-inner-obstacle code and logs it. It stops when a code equals the first one recorded. The
 * whole loop runs in one frame, because its only yield comes after the loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelGeneratorTest : MonoBehaviour {
    public	int		currentLevel;
    public	int		maxCombinations;
    public	int		levelIncrement	 = 1;
    public	int		numberOfOuterWalls = 21;
    public int numberOfInnerWalls = 27;
    public int numberOfObstacles = 33;
    private bool isUnique = true;
    private List<string> levelCode = new List<string>();

    void OnEnable () {
        StartCoroutine(CheckCombinations());
    }

    IEnumerator CheckCombinations () {
        int level = currentLevel;
        // With the defaults there are 21 × 27 × 33 = 18711 distinct codes.
        maxCombinations = numberOfOuterWalls * numberOfInnerWalls * numberOfObstacles;
        while (isUnique) {
            string levelCodeString = CalculateLevel(level);
            Debug.Log("Level " + level + ": " + levelCodeString);
            if (levelCode.Count > 0) {
                for (int i = 0; i < levelCode.Count; i++) {
                    if (levelCode[i] == levelCodeString) {
                        isUnique = false;
                        Debug.Log("Level " + level + ": Is Duplicate.");
                    }
                }
            } else {
                levelCode.Add(levelCodeString);
            }
            level += 1;
        }
        yield return null;

    }

    private	string		CalculateLevel(int level) {
		level *= levelIncrement;
		// Only values above maxCombinations wrap here; maxCombinations itself still comes out as
		// 0-0-0 through the modulo steps below.
		if (level > maxCombinations) {
			level %= maxCombinations;
		}
        // Mixed-radix split with the obstacle index changing fastest. For example, with the
        // defaults, level 1000 gives obstacle 1000 % 33 = 10 and remaining 30, then inner 30 % 27
        // = 3 and outer 30 / 27 = 1, so the code is 1-3-10.
        int obstacleIndex = level % numberOfObstacles;
        int remaining = level / numberOfObstacles;
        int innerWallIndex = remaining % numberOfInnerWalls;
        int outerRemaining = remaining / numberOfInnerWalls;
        int outerWallIndex = outerRemaining % numberOfOuterWalls;
        string levelCode = outerWallIndex + "-" + innerWallIndex + "-" + obstacleIndex;
        return levelCode;
    }
	

}
