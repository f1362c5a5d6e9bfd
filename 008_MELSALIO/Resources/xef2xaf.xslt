<?xml version="1.0" encoding="utf-8"?>
<!-- Converts the unitpro.xef of a Unity Pro export into unitpro.xaf: the hardware configuration (IOConf section:
     buses, drops, racks, modules by topological number) as a control-unit configuration without version mark
     (<Configuration><Global><Bus><Drop><Rack><Module/>), references without spaces. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="yes" encoding="utf-8" />

  <xsl:template match="/ZEFExchangeFile">
    <Configuration>
      <Global>
        <xsl:apply-templates select="IOConf/bus" />
      </Global>
    </Configuration>
  </xsl:template>

  <xsl:template match="bus">
    <Bus Num="{@topoNumber}">
      <xsl:apply-templates select="drop" />
    </Bus>
  </xsl:template>

  <xsl:template match="drop">
    <Drop Num="{@topoNumber}">
      <xsl:apply-templates select="rack" />
    </Drop>
  </xsl:template>

  <xsl:template match="rack">
    <Rack Num="{@topoNumber}" Ref="{translate(@partNumber, ' ', '')}">
      <xsl:apply-templates select="module" />
    </Rack>
  </xsl:template>

  <xsl:template match="module">
    <Module Pos="{@topoNumber}" Ref="{translate(@partNumber, ' ', '')}" />
  </xsl:template>
</xsl:stylesheet>
