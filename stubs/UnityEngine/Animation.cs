// Stand-in for the Unity engine's Animator (engine stand-in; see README). Nothing is animated:
// the animator only keeps the last trigger it was given.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private string m_LastTrigger;

        public void SetTrigger(string name)
        {
            m_LastTrigger = name;
        }
    }
}
