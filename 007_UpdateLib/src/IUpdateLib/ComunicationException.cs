/*
 * Exception whose Message is the constructor's text, defaulting to "ComunicationException" when
 * none is given.
 */
using System;

namespace IUpdateLib {
  public class ComunicationException : Exception {
    private string s;

    public ComunicationException(string s) => this.s = s;

    public ComunicationException() => this.s = "ComunicationException";

    public override string Message => this.s;
  }
}
