public class Mission
{
    public int missionType;
    public string name;
    public string id;
    public string difficulty;
    public string numOfStars;
    public string description;
    public string concatDescription;
    public string goal;
    public int skipCost;
    public string iconBaseImage;
    public string iconImage;

    public void SetMissionType(int value)
    {
        missionType = value;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public void SetId(string value)
    {
        id = value;
    }

    public void SetDifficulty(string value)
    {
        difficulty = value;
    }

    public void SetNumOfStars(string value)
    {
        numOfStars = value;
    }

    public void SetMissionDescription(string value)
    {
        description = value;
    }

    public void SetMissionConcatDescription(string value)
    {
        concatDescription = value;
    }

    public void SetMissionGoal(string value)
    {
        goal = value;
    }

    public void SetMissionSkipCost(int value)
    {
        skipCost = value;
    }

    public void SetIconBaseImage(string value)
    {
        iconBaseImage = value;
    }

    public void SetIconImage(string value)
    {
        iconImage = value;
    }
}
