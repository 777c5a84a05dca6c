/*
 * Wraps Illustrator's COM application object, created late-bound in the constructor, and reaches
 * all its members through dynamic calls. The document methods walk the Documents collection, and
 * two of them wrap each entry in a new AiDoc. IsActive only looks for a running instance and never
 * creates one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CORE.Toolkit.Adobe.Ai
{
  public class AiApp
  {
    public dynamic comObj = null;
    string progId = "Illustrator.Application";
    public AiApp()
    {
      // If the ProgID is not registered, CreateObject throws, so construction fails rather than
      // leaving comObj null.
      this.comObj = Microsoft.VisualBasic.Interaction.CreateObject(progId);
    }

    public virtual dynamic ComObj
    {
      get
      {
        
        if(this.comObj != null)
        {
          return this.comObj;
        }
        else
        {
          return null;
        }
      }
    }
    public virtual string Name
    {
      get
      {
        
        if(this.comObj != null)
        {
          return this.comObj.Name;
        }
        else
        {
          return null;
        }
      }
    }
    public virtual string BuildNumber
    {
      get
      {
        
        if(this.comObj != null)
        {
          return this.comObj.BuildNumber;
        }
        else
        {
          return null;
        }
      }
    }

    /// <summary>
    /// Illustrator opens the path as given, and the returned AiDoc holds that live COM document.
    /// </summary>
    public AiDoc DocumentFromFile(string path)
    {
      AiDoc doc = new AiDoc();
      doc.ComObj = this.ComObj.Open(path);
      return doc; 
    }

    /// <summary>
    /// The loop keeps going after a match, so when names repeat the last match wins. Returns the
    /// raw COM document, not an AiDoc, or null when none matches.
    /// </summary>
    public object FindDocument(string name)
    {
      object openedDoc = null;
      foreach(var doc in this.ComObj.Documents)
      {
        if(doc.Name == name)
        {
          openedDoc = doc;
        }
      }
      return openedDoc;
    }

    public List<AiDoc> GetDocuments()
    {
      List<AiDoc> docs = new List<AiDoc>();
      foreach(var d in this.ComObj.Documents)
      {
        AiDoc doc = new AiDoc();
        doc.ComObj = d;
        docs.Add(doc);
      }
      return docs;
    }

    public List<string> GetDocumentNames()
    {
      List<string> names = new List<string>();
      foreach(var d in this.ComObj.Documents)
      {
        names.Add(d.Name);
      }
      return names;
    }

    /// <summary>
    /// Any exception from the lookup counts as not running, and the found object is discarded.
    /// </summary>
    public static bool IsActive()
    {
      try
      {
        Marshal.GetActiveObject("Illustrator.Application");
      }
      catch
      {
        return false;
      }
      return true;
    }

    public void DoScript(string script)
    {
      this.ComObj.DoJavaScript(script);
    }

    public void DoScriptFromFile(string filepath)
    {
      this.ComObj.DoJavaScriptFile(filepath);
    }

    public override string ToString()
    {
      // A null BuildNumber concatenates as empty, giving just the prefix.
      return "Ai App: " + this.BuildNumber;
    }
  }
}
