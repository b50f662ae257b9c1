// Stand-in for the outside survey component's data assembly marker Evvovik.Survey.Data.SurveyData; callers only
// use it to name the assembly the survey data lives in.
namespace Evvovik.Survey.Data
{
    public class SurveyData
    {
    }
}
