/*
 * Hands out quiz questions at random from a fixed table of planet and probe entries, swapping each
 * entry's text for a localized one from LanguageAssets. GetQuestion picks an index, limited to a
 * fixed subset when MainController.isTrackingDemo is set, and picks again while the result is
 * still in the static recentlyAsked queue. Outside demo tracking it then updates PlayerPrefs: a
 * pipe-separated list of every distinct index ever asked, a count of distinct questions and a
 * count of all questions. All state is static, so every caller in the session shares one no-repeat
 * window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QuestionList {

    // Number of questions that have to appear before a question can appear again
    private static Queue<string> recentlyAsked = new Queue<string>();
    /// <summary>
    /// The queue is trimmed as soon as it reaches this count, so it holds at most 14 recent
    /// questions at once.
    /// </summary>
    private static int UniqueInARow = 15;

    //DEMO MODE QUESTIONS!
    private static int[] demoQuestions = { 0, 1, 2, 33, 34, 35, 9, 10, 11, 18, 19, 20, 51, 52, 53 };



	/// <summary>
	/// Each entry is "NAME|id|text"; entries come three per name, planets first (indices 0-29) and
	/// probes after (30-59), in the order of PlanetNames and ProbeNames. An entry's array index is
	/// its identity for localization and saved stats, so reordering or inserting entries changes
	/// which saved stats and translations it matches.
	/// </summary>
	private static string[] PlanetQuestions = {
		"SUN|sun-q1|Which object is actually a star, full of hot glowing gases, located at the heart of our solar system?",
		"SUN|sun-q2|This object's surface temperature is equivalent to Earth's core temperature.",
		"SUN|sun-q3|Which object is able to hold on to matter and cause everything else to orbit around it?",

        "MERCURY|mercury-q1|Which planet takes less than 88 days to orbit the Sun?",
        "MERCURY|mercury-q2|Which planet is the closest to the Sun?",
        "MERCURY|mercury-q3|Which planet has become part of the mythology and legend of almost every culture throughout history on Earth?",

        "VENUS|venus-q1|Which planet spins in the opposite direction from most other planets?",
        "VENUS|venus-q2|Which planet is considered to be Earth's \"sister planet?\"",
        "VENUS|venus-q3|One year on this planet is equivalent to 224 days on Earth.",

        "EARTH|earth-q1|Which planet is 75% covered with water?",
        "EARTH|earth-q2|Which planet only has one moon?",
        "EARTH|earth-q3|Which planet is the only planet known to support life?",

        "MARS|mars-q1|Which planet has a volcano three times the height of Mount Everest?",
        "MARS|mars-q2|With freezing temperatures and two moons, which planet's year is equivilant to 687 Earth Days?",
        "MARS|mars-q3|Which planet has water only in its polar caps and underground?",

        "JUPITER|jupiter-q1|Which planet has 10-hour days and is considered to be the largest in the solar system?",
        "JUPITER|jupiter-q2|This planet has 67 moons and is the largest Gas Giant in our solar system.",
        "JUPITER|jupiter-q3|What planet's middle has been stretched out like stretching pizza dough?",

        "SATURN|saturn-q1|Titan is which planet's largest moon?",
        "SATURN|saturn-q2|This planet has 62 moons and an average temperature of -140°C",
        "SATURN|saturn-q3|Which planet's sky transforms into a giant ocean of liquid chemicals?",

        "URANUS|uranus-q1|Which planet is considered to be the coldest planet in the Milky Way Galaxy?",
        "URANUS|uranus-q2|One year on this planet is equivalent to 84 Earth Years.",
        "URANUS|uranus-q3|Which planet \"rolls\" around the Sun like a ball?",

        "NEPTUNE|neptune-q1|Which planet's storms reach winds of up to 1,200 miles per hour?",
        "NEPTUNE|neptune-q2|This planet has 13 moons, and one year is equivalent to 248 Earth Years.",
        "NEPTUNE|neptune-q3|Which planet's blue color is the result of frozen methane?",

        "PLUTO|pluto-q1|This is the second-largest known Dwarf Planet?",
        "PLUTO|pluto-q2|Which Dwarf Planet lies in the Kuiper Belt?",
        "PLUTO|pluto-q3|This Dwarf Planet was considered a planet until 2006.",

        "SOLARPROBE|solarprobe-ffq|What space probe is set to explore the Sun in 2018?",
        "SOLARPROBE|solarprobe-sq|This solar probe's mission was to explore the dusty plasma phenomena near the Sun, among other things.",
        "SOLARPROBE|solarprobe-oq|What probe will be launched in 2018?",

        "MARINER|mariner-ffq|What space probe successfully visited Mercury?",
        "MARINER|mariner-sq|This space probe was one of 10 sent to Mercury.",
        "MARINER|mariner-oq|What space probe was the first to take pictures of other planets?",

        "MAGELLAN|magellan-ffq|What space probe mapped out 98% of Venus' surface?",
        "MAGELLAN|magellan-sq|This 2,280 pound space probe was launched from a space shuttle in space.",
        "MAGELLAN|magellan-oq|What space probe is also referred to as the \"Venus Radar Mapper\" and was the fourth successful NASA funded mission to Venus?",

        "INTERNATIONALSPACESTATION|iss-ffq|What space station orbits the Earth almost 16 times a day?",
        "INTERNATIONALSPACESTATION|iss-sq|This space station has a gymnasium, and has housed 204 individuals to date.",
        "INTERNATIONALSPACESTATION|iss-oq|What space station conducts research on space medicine and space weather?",

        "ROVER|rover-ffq|What space probe has landed multiple times in Mars?",
        "ROVER|rover-sq|Designed to coil and uncoil to absorb shocks, this space probe was designed to last 90 days.",
        "ROVER|rover-oq|What space probe was launched with the task to find answers to possible water on Mars?",

        "GALILEO|galileo-ffq|What space probe made the first observation of clouds in another planet's atmosphere?",
        "GALILEO|galileo-sq|This space probe documented the only observation of a comet colliding with a planet.",
        "GALILEO|galileo-oq|What space probe was deliberately destroyed?",

        "CASSINI|cassini-ffq|What space probe is currently analyzing Saturn's atmosphere, rings, and moons?",
        "CASSINI|cassini-sq|This space probe is about the size of a 30- passenger school bus and more than half of its six ton weight is made up of fuel.",
        "CASSINI|cassini-oq|What space probe was designed by the European Space Agency to study clouds, atmosphere, and surface of Saturn's biggest moon?",

        "PIONEER|pioneer-ffq|What space probe is the oldest NASA spacecraft still in existence?",
        "PIONEER|pioneer-sq|This space probe weighs 570 pounds and has 6 thrusters.",
        "PIONEER|pioneer-oq|What space probe carries a graphic message in the form of a gold plaque?",

        "VOYAGER|voyager-ffq|What space probe is the farthest manmade object in space?",
        "VOYAGER|voyager-sq|This space probe contained a disc with photos, drawings, and greetings in different languages.",
        "VOYAGER|voyager-oq|What space probe has been the only one to explore Neptune?",

        "NEWHORIZONS|newhorizons-ffq|What space probe left Earth at the greatest launch speed ever for a manmade object?",
        "NEWHORIZONS|newhorizons-sq|This is the fastest space probe to have ever been launched.",
        "NEWHORIZONS|newhorizons-oq|What space probe is expected to land in July 2015?"
	};

	/// <summary>
	/// Names match the first field of the planet entries in PlanetQuestions, three entries each.
	/// </summary>
	public static string[] PlanetNames = {"SUN", "MERCURY", "VENUS", "EARTH", "MARS", "JUPITER", "SATURN", "URANUS", "NEPTUNE", "PLUTO"};
    /// <summary>
    /// Names match the first field of the probe entries in PlanetQuestions, three entries each.
    /// </summary>
    public static string[] ProbeNames = { "SOLARPROBE", "MARINER", "MAGELLAN", "INTERNATIONALSPACESTATION", "ROVER", "GALILEO", "CASSINI", "PIONEER", "VOYAGER", "NEWHORIZONS"}; 

    /// <summary>
    /// The parameter only counts how many re-picks were needed, for the debug log.
    /// </summary>
    public static string GetQuestion(int i = 0)
    {
        string answer = string.Empty;
        // Unity's integer Random.Range excludes the upper bound, giving an index from 0 to Length
        // - 1.
        int randomIndex = Random.Range(0, PlanetQuestions.Length);
        if (MainController.isTrackingDemo)
        {
            randomIndex = demoQuestions[Random.Range(0, demoQuestions.Length)];
        }

        answer = PlanetQuestions[randomIndex];
        // Keeps the "NAME|id|" prefix and replaces only the text after the last pipe, e.g. index 0
        // becomes "SUN|sun-q1|" plus the text for key "question_0".
        answer = answer.Substring(0, answer.LastIndexOf("|")) + "|" + LanguageAssets.GetText("question_" + randomIndex);

        // Determines if the specific question was recently asked
        if (recentlyAsked.Contains(answer))
        {
            // A repeat triggers a fresh pick through recursion, with the retry count raised by
            // one; the pick's bookkeeping and saved stats happen only in the call that finally
            // succeeds.
            return GetQuestion(++i);
        }

        // Pushes this question onto the recent question set
        recentlyAsked.Enqueue(answer);
        // Dequeuing once the count reaches 15 leaves 14 entries, so each question is blocked for
        // the next 14 successful picks.
        if (recentlyAsked.Count >= UniqueInARow)
        {
            recentlyAsked.Dequeue();
        }

        // For stat tracking
        Debug.Log("ITERATIONS: " + i);


        // The saved list is a pipe-separated string of indices; when the key is absent the empty
        // string yields one empty piece, which fails to parse and is skipped.
        string[] allQuestionsString = PlayerPrefs.GetString("AllQuestionsAsked").Split(new char[] { '|' });
        List<int> allQuestions = new List<int>();
        foreach(string questionStr in allQuestionsString)
        {
            int question = -1;
            // Unparsable pieces and the value -1 are both dropped, so a corrupt or empty piece
            // never enters the list.
            if(int.TryParse(questionStr, out question) && question != -1)
            {
                allQuestions.Add(question);
            }
        }


        // If this question has not been asked, add to total questions asked
        if (!MainController.isTrackingDemo && !allQuestions.Contains(randomIndex))
        {
            // GetInt returns 0 when the key is missing, so the first unique question stores 1.
            PlayerPrefs.SetInt("UniqueQA", PlayerPrefs.GetInt("UniqueQA") + 1);

            allQuestions.Add(randomIndex);
            string newQuestionString = string.Empty;
            // Index 0 always exists because randomIndex was added just above; e.g. saved "3|7"
            // plus index 12 is rebuilt as "3|7|12".
            newQuestionString += string.Empty + allQuestions[0];
            for (int j = 1; j < allQuestions.Count; j++)
            {
                newQuestionString += "|" + allQuestions[j];
            }
            PlayerPrefs.SetString("AllQuestionsAsked", newQuestionString);
        }

        if (!MainController.isTrackingDemo)
        {
            // Counts every question returned outside demo tracking, repeats across sessions
            // included.
            PlayerPrefs.SetInt("TotalQA", PlayerPrefs.GetInt("TotalQA") + 1);
        }


        // Writes the changed keys to storage now rather than waiting for the application to quit.
        PlayerPrefs.Save();

        return answer;
    }

	/// <summary>
	/// Gives the number of question entries, three for each planet and probe name.
	/// </summary>
	public static int PQLength{
		get{ return PlanetQuestions.Length; }
	}
}
