/*
 * Holds the five strings a Grasshopper parameter registration needs: name, nickname, input
 * description, and output descriptions for a single item and for a list.
 */
namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class Descriptor
    {
        /// <summary>
        /// Each field starts empty and is set once by the constructor. The getters are virtual, so
        /// a subclass can return different text without touching the fields.
        /// </summary>
        string name = string.Empty; public virtual string Name => this.name;
        string nickname = string.Empty; public virtual string NickName => this.nickname;
        string input = string.Empty; public virtual string Input => this.input;
        string output = string.Empty; public virtual string Output => this.output;
        string outputs = string.Empty; public virtual string Outputs => this.outputs;

        public Descriptor(string name, string nickname, string input, string output, string outputs)
        {
            this.name = name; 
            this.nickname = nickname;
            this.input = input; 
            this.output = output;
            this.outputs = outputs;
        }
    }
}
